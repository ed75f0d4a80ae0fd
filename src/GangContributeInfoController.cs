/*
 * Fills one donation row by formatting text template 8190 with the donor's name and amount.
 */
using UnityEngine;


public class GangContributeInfoController : MonoBehaviour {
    public UILabel menberName;
	public void SetData(int Amount,string Name,int index)
    {
        menberName.text = string.Format(CDataMgr.GetText(8190), Name.ToString(), Amount.ToString());
    }
    void Awake()
    {

    }
}
