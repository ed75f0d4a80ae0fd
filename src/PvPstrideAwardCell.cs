/*
 * Fills one reward row for a rank band: the band label, item icons for the awards, and the
 * point-change text matching the band.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PvPstrideAwardCell : MonoBehaviour 
{
	public UILabel m_ChangePointLabel;
	public UILabel m_OrderLabel;
	public GameObject m_ItemPrefab;
	
	public void SetData(int ceil,int floor,List<PBAward> awards,List<PBWorldRankPointParam> points)
	{
        string faa = string.Empty;
        // A single rank shows one number; a band shows floor~ceil, so floor 4 and ceil 10 give
        // 4~10.
        if(ceil == floor)
        {
            faa = ceil.ToString();
        }
        else
        {
            faa = string.Format("{0}~{1}",floor,ceil);
        }
		m_OrderLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3170),faa);
		
		ShowAwardItem(awards);
		
		if(points != null)
		{
			foreach(PBWorldRankPointParam award in points)
			{
				// Only the first entry with the same floor and ceil is used; with no match the
				// label keeps its previous text.
				if(award.floor ==floor && award.ceil == ceil)
            	{
				    m_ChangePointLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3168),award.desc);
					break;
				}
			}
		}
		
	}

	void ShowAwardItem(List<PBAward> awards)
	{
		Vector3 startPos = Vector3.zero;
		int index = 0;
		
		foreach(PBAward award in awards)
		{

		    // Only awards of type 3 with a positive item id get an icon.
		    if (award.type == 3)
            {
                int item_id = Convert.ToInt32(award.param1);
                if (item_id > 0)
                {
                    GameObject new_cell = NGUITools.AddChild(this.gameObject, m_ItemPrefab);
                    // Icons step right 82 units from x -80: -80, 2, 84; index advances only for
                    // shown icons, so skipped awards leave no gap.
                    startPos.x = -80 + index * 82;
                    new_cell.transform.localPosition = startPos;

                    ItemCellProto cell = new_cell.GetComponent<ItemCellProto>();
                    cell.SetItemProto(item_id);

                    // The count is shown only when param2 is above 0.
                    if (award.param2 > 0)
                    {
                        cell.SetItemCountAdColor_ab(award.param2);
                    }

                    index++;
                }
            }
		}
	}
}
