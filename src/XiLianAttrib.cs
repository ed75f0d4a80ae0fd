/*
 * Shows one rerollable rune attribute row: its text, its colour, and which of the activate, lock
 * and unlock buttons and the lock sprite are visible, all chosen from the attribute's locked
 * value. State keeps the last locked value received.
 */
using System;
using UnityEngine;

public class XiLianAttrib : MonoBehaviour
{
    public int Index;
    /// hp+ 120
    public UILabel lbl_Desc;

    public GameObject ActiveBtn;
    public GameObject LockBtn;
    public GameObject UnLockBtn;

    public UISprite spr_lock;

    public int State = 0;

    private void OnEnable()
    {
    }

    /// <summary>
    /// Resets the row to the same buttons as an attribute with locked 0, with empty text.
    /// </summary>
    private void Init()
    {
        ActiveBtn.gameObject.SetActive(true);
        LockBtn.gameObject.SetActive(false);
        UnLockBtn.gameObject.SetActive(false);
        spr_lock.gameObject.SetActive(false);
        lbl_Desc.text = string.Empty;
    }

    public void RefreshXiLian(net_protocol.PBRuneAttr attr)
    {
        // locked 0 shows only the activate button and placeholder text in the disabled colour;
        // locked 1 shows the lock button and the effect text; locked 2 shows the lock sprite, the
        // unlock button and the effect text. Any other value leaves the widgets unchanged but is
        // still stored in State.
        if (attr.locked == 0)
        {
            ActiveBtn.gameObject.SetActive(true);
            LockBtn.gameObject.SetActive(false);
            UnLockBtn.gameObject.SetActive(false);
            spr_lock.gameObject.SetActive(false);

            string str = CDataMgr.GetText(EClientText.E_CT_8013);
            lbl_Desc.text = str;
            lbl_Desc.color = CItemData.DisableColor;
        }
        else if (attr.locked == 1)
        {
            ActiveBtn.gameObject.SetActive(false);
            LockBtn.gameObject.SetActive(true);
            UnLockBtn.gameObject.SetActive(false);
            spr_lock.gameObject.SetActive(false);
            lbl_Desc.text = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(attr.effect), attr.value);

            // The colour and the gold suffix both come from Client.RuneMgr for the current reroll
            // item, so CurXiLianItemID must be set before this runs.
            lbl_Desc.color = Client.RuneMgr.GetColor(Client.RuneMgr.CurXiLianItemID, attr.effect, attr.value);
            if (Client.RuneMgr.isGold(Client.RuneMgr.CurXiLianItemID, attr.effect, attr.value))
            {
                string str = CDataMgr.GetText(EClientText.E_CT_8007);
                lbl_Desc.text += str;
            }
        }
        else if (attr.locked == 2)
        {
            ActiveBtn.gameObject.SetActive(false);
            spr_lock.gameObject.SetActive(true);
            UnLockBtn.gameObject.SetActive(true);
            LockBtn.gameObject.SetActive(false);
            lbl_Desc.text = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(attr.effect), attr.value);

            lbl_Desc.color = Client.RuneMgr.GetColor(Client.RuneMgr.CurXiLianItemID, attr.effect,attr.value);
            if (Client.RuneMgr.isGold(Client.RuneMgr.CurXiLianItemID, attr.effect, attr.value))
            {
                string str = CDataMgr.GetText(EClientText.E_CT_8007);
                lbl_Desc.text += str;
            }
        }
        State = attr.locked;
    }

    public void HideAcitveBtn()
    {
        // Hides only the button; State is left unchanged.
        ActiveBtn.gameObject.SetActive(false);
    }

    public void HideLockBtn()
    {
        LockBtn.gameObject.SetActive(false);
    }    
}
