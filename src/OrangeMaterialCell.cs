/*
 * Material cell whose tooltip lists one green button for each way of obtaining the item, as given
 * by MaterialRecommendManager. Clicking a button either opens the recommended battle scene or
 * falls back to the generic item-gain hint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class OrangeMaterialCell : EquipBaseItemCell
{
    /// <summary>
    /// This list is reassigned each time the tooltip is built, and the button handlers read it when
    /// clicked.
    /// </summary>
    List<int> ways = new List<int>();

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> buttons = new List<ToolTipButton>();
        ways = MaterialRecommendManager.GetWay(GetItem().GetID());
        List<int> textIds = MaterialRecommendManager.GetTextId(GetItem().GetID());
        for (int i = 0; i < ways.Count; ++i)
        {
            // The index is copied so each handler keeps its own way; capturing i would leave every
            // handler holding ways.Count.
            int wayIndex = i;
            AddTipsCustomBtn(ref buttons, textIds[i], (item) =>
                {                    
                    WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.ItemGain, WDB_ItemGain.ID, ways[wayIndex]);
                    if (line == null)
                        return;
                    int type = (int)(line.GetData(WDB_ItemGain.Type));
                    // Only a campaign-type row with a positive scene id opens a battle, so a
                    // MethodName of "0" falls through to the hint below.
                    if (type == (int)ItemGetType.CampaignID)
                    {
                        int sceneId = int.Parse((string)line.GetData(WDB_ItemGain.MethodName));
                        if (sceneId > 0)
                        {                                                        
                            GuideViewController controller = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                            if (controller != null)
                            {
                                controller.OpenBattle(sceneId);
                                RoleEquipItemCell.EquipRecommendSceneId = sceneId;
                                return;
                            }
                        }
                    }
					// This is also reached when no GuideViewController is found.
					int type1 = GetItem().GetFunction() == 20 ? 1 : 2;
					ExchangeBuyUIController.SetFisrtStringAndType(GetItem().GetName(),type1);
                    ItemGetHintCell.DoItemGetHintAction(line, null);
                }, ToolTipButton.BackStyle.GreenLight);            
        }
        return buttons;
    }
}
