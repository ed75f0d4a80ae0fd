/*
 * Builds the gang battle result panel from a server award message. Init picks the win or loss
 * banner from awardType. ShowResultImg loads that banner and then recolours and shows the bottom
 * line through SwitchBottmLine. Only item awards are written to the Award label; money, experience
 * and honour entries are passed over.
 */
using System;

using UnityEngine;

public class GangBattleSummary : MonoBehaviour
{
    public UITexture ResultImg;
    public UILabel Award;
    public GameObject BottonLine;

    public void Init(net_protocol.S2CGangBattleAward ad)
    {
        string building = String.Empty;

        // awardType 1 shows the win banner and 2 the loss banner; any other value leaves the
        // banner and bottom line untouched.
        if (ad.awardType == 1)
        {
            ShowResultImg(true);
        }

        if (ad.awardType == 2)
        {
            ShowResultImg(false);
        }

        foreach (net_protocol.PBAward temp in ad.award)
        {
            switch ((AwardType)temp.type)
            {
                case AwardType.AT_Money:
                    break;
                case AwardType.AT_EXP:
                    break;
                // Each item award replaces the label text, so with several item entries only the
                // last stays shown; item name Sword with param2 3 gives "Sword + 3".
                case AwardType.AT_Item:
                    string itemname = (string)CDataMgr.Item.GetData((int)temp.param1, CItemTableField.ItemName);
                    building = itemname;
                    building = String.Format("{0:s} + {1:d}", building, temp.param2);
                    Award.text = building;
                    break;
                case AwardType.AT_Honour:
                    break;
            }
        }
    }

    private void ShowResultImg(bool bwin)
    {
        // The win/loss choice only selects config row 216 or 217, whose Param2 text names the
        // texture loaded into ResultImg.
        int key = bwin ? 216 : 217;
        string text = CDataMgr.GameConfig.GetData<string>(key, WDB_GameConfig.Param2);
        Singleton<TextureMgr>.Instance.GetOtherMaterial(text, ResultImg, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
        ResultImg.gameObject.SetActive(true);

        ResultImg.depth = 10;

        SwitchBottmLine(bwin);
    }

    private void SwitchBottmLine(bool bwin)
    {
        Color color;
        if (bwin)
        {
            color = ColorOperation.GetColorFromStr("ffe200");
        }
        else
        {
            color = ColorOperation.GetColorFromStr("ffffff");
        }
            

        // Inactive children are included so every sprite under the line is recoloured, yellow for
        // a win and white for a loss, before the line is shown.
        UISprite[] sprites = BottonLine.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite sprite in sprites)
        {
            sprite.color = color;
        }

        BottonLine.SetActive(true);
    }

    private void OnExit()
    {
        CClientSendMessage.SendGangBattleQuit();
    }
    
}
