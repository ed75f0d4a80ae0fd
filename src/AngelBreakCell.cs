/*
 * Shows one breakable item in the break panel and asks the player to confirm breaking it. Its cost
 * is the GodPower table's TopExpNum for the item's ID. On confirmation it checks the player's
 * godpower_piece count and sends a break request, using the equip position when the item is
 * equipped and its bag slot otherwise. It records its own GameObject in AngelMgr.CurrentBreakPower
 * so that AngelBreakUI.RefreshInfo can destroy this cell when the BreakPower event fires.
 */
using UnityEngine;
using System;

public class AngelBreakCell : MonoBehaviour {
    public AngelBlessItemCell itemCell;
    public UILabel Label_Desc;
    public CItem item;

    void OnBreakPower()
    {
        if (item == null)
            return;

        if (Client.AngelMgr != null)
        {
            Client.AngelMgr.CurrentBreakPower = gameObject;
        }

        // The piece count is read when the box opens, not when OK is pressed, so the check inside
        // the delegate uses that earlier value.
        int powerNum = Client.ClientRole.godpower_piece;
        int costNum = GetOnePowerBreakNum(item.GetID());
        string msg = string.Format(CDataMgr.GetText(47638), costNum);
        MessageBox mb = new MessageBox();

        GameObject box = mb.Show(msg, null,
            new MessageBox.OnOK(delegate ()
            {
                if (powerNum < costNum)
                {
                    Client.DoTishiCentreSimple(-25001, 1);
                    return;
                }

                if (item.GodGold_Mutable.IsEqip)
                {
                    CClientSendMessage.SendRequestPowerBreak(true, item.GodGold_Mutable.Pos, item.GodGold_Mutable.Group);
                }
                else
                {
                    CClientSendMessage.SendRequestPowerBreak(false, item.m_nSlot, item.GodGold_Mutable.Group);
                }
            }),
            null);

        // Left-aligns the message and moves it to x -200, y 30, keeping the box's z.
        if (box.GetComponent<UIMessageBoxController>() != null)
        {
            box.GetComponent<UIMessageBoxController>().m_LabelMessage.pivot = UIWidget.Pivot.Left;
            box.GetComponent<UIMessageBoxController>().m_LabelMessage.transform.localPosition = new Vector3(-200, 30, box.transform.localPosition.z);
        }
    }

    public void InitInfo(int id)
    {
        // A cost of -1 hides the description, but the text below is still written.
        if(GetOnePowerBreakNum(id) == -1)
        {
            Label_Desc.gameObject.SetActive(false);
        }
        else
        {
            if (Label_Desc.gameObject.activeSelf == false)
                Label_Desc.gameObject.SetActive(true);
        }

        if (Label_Desc != null)
        {
            Label_Desc.text = string.Format(CDataMgr.GetText(47675), GetOnePowerBreakNum(id));
        }
    }

    int GetPowerBreakNum(int qua)
    {
        string value = CDataMgr.GameConfig.GetData<string>(336, WDB_GameConfig.Param2);
        if (value.Equals(string.Empty))
            return -1;

        string[] entries = value.Split(';');
        for(int i = 0; i < entries.Length; i ++)
        {
            string[] fields = entries[i].Split(',');
            if (int.Parse(fields[0]) == qua)
                return int.Parse(fields[1]);
        }

        return -1;
    }

    int GetOnePowerBreakNum(int id)
    {
        return CDataMgr.GodPower.GetData<int>(id, CGodPowerTableField.TopExpNum);
    }
}
