/*
 * Fills one result row by giving each of four labels its text and hiding any label whose text is
 * null or empty, then repositions the row's line layout. The layout is looked up in OnEnable, so
 * SetItemData needs the object to have been enabled first.
 */
using UnityEngine;

public class BattleResultController : MonoBehaviour
{
    public UILabel[] resultInfo;
    UIEasyLineFlowLayout lineLay;

    void OnEnable()
    {
        lineLay = gameObject.GetComponent<UIEasyLineFlowLayout>();
    }

    /// <summary>
    /// 加载单行数据
    /// </summary>
    /// <param name="date">时间</param>
    /// <param name="success">成功场数</param>
    /// <param name="fail">失败场数</param>
    /// <param name="sumAdd">加值总计数目</param>
    public void SetItemData(string date,string success,string fail,string sumAdd)
    {
        
        ContentOperate(0, date);
        ContentOperate(1,success);
        ContentOperate(2,fail);
        ContentOperate(3, sumAdd); 

        lineLay.RepositionNow();
    }

    /// <summary>
    /// The index must fit resultInfo, which SetItemData fills at 0 to 3.
    /// </summary>
    void ContentOperate(int index,  string content)
    {   
        resultInfo[index].text = content;
        if(!string.IsNullOrEmpty(content))
        {  
            resultInfo[index].gameObject.SetActive(true);
            resultInfo[index].text = content;
        }
        else
        {
            resultInfo[index].gameObject.SetActive(false);
        }        
    }
   
}
