/*
 * On Awake, fills two labels from the game config Param column, using row ids set on the
 * component; the time value gets an "S" suffix.
 */
using UnityEngine;
using net_protocol;

/*** 
 * 购买时间，扫荡时给予玩家的经验 数值表里数据
 */

public class SceneThroughBuyTimeItem : MonoBehaviour 
{
    public UILabel mAddTimeNum ;
    public UILabel mExpandNum ;

    public int timeNumID;
    public int expandNumID;

	void Awake () 
    {
        mAddTimeNum.text = CDataMgr.GameConfig.GetData<int>(timeNumID, WDB_GameConfig.Param).ToString()+"S";
        mExpandNum.text = CDataMgr.GameConfig.GetData<int>(expandNumID, WDB_GameConfig.Param).ToString();
	}
	
}
