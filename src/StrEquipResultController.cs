/*
 * Shows the equipment chosen for strengthening and sends the strengthen request when StrEquipOK
 * arrives. Update reads the equip_str cooldown cup each frame to show the remaining time and to
 * pick the button text. While the cup reports Forbid, StrEquipOK offers to clear the cooldown for
 * coins; otherwise it checks the item and money first. When the shown item changes, the panel
 * redisplays it, plays item_data_changed and floats a tip.
 */
using System;
using UnityEngine;

public class StrEquipResultController : MonoBehaviour {
    public UITexture result_icon;
    public UILabel result_name;
    public UILabel result_attr;
    public UILabel remain_ml;
    public UIButtonText btn;
    CItem m_Item;
    public AudioClip item_data_changed;

    void OnEnable()
    {
        Client.Instance.ItemDataChanged += OnItemDataChanged;
    }
    void OnDisable()
    {
        Client.Instance.ItemDataChanged -= OnItemDataChanged;
    }

    void Update()
    {
        TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str);
        if (cup != null)
        {
            if (cup.NowML > 0)
            {
                // Remaining time is rounded up and then split. For example, 125.3 becomes 126,
                // shown as 2 and 6.
                int minite = (int)Math.Ceiling(cup.NowML);
                remain_ml.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), minite / 60, minite % 60);
                remain_ml.color = cup.Forbid ? Color.red : Color.white;
            }
            else
            {
                remain_ml.text = string.Empty;
                btn.lable.color = Color.white;
            }

            if (btn.gameObject.active)
            {
                if (!cup.Forbid)
                {
                    btn.SetText(CDataMgr.GetText(EClientText.E_CT_300));
                }
                else
                {
                    btn.SetText(CDataMgr.GetText(EClientText.E_CT_303));
                }
            }
        }
    }

    public void Clear()
    {
        // Clears the shown item, so StrEquipOK does nothing until another equip is chosen.
        m_Item = null;
        result_icon.material = TextureMgr.Instance.GetMaterial(ItemCellImageData.m_sClear, result_icon, null);
        result_name.text = string.Empty;
        result_attr.text = string.Empty;
    }

    void Set(CItem item)
    {
        m_Item = item;
        if (m_Item != null)
        {
            result_icon.material = TextureMgr.Instance.GetMaterial(m_Item.GetIcon(), result_icon, null);

            result_name.color = m_Item.GetQuatityColor();
            result_name.text = m_Item.GetName();
            result_attr.text = (m_Item as CEquipItem).GetStrEquipUIAttrbute();
        }
    }

    void OnChooseEquip(object user_data)
    {
        // If user_data does not hold a CItem, the result is null, which clears m_Item without
        // touching the widgets.
        CItem it = user_data as CItem;
        Set(it);
    }

    void StrEquipOK()
    {
        if (m_Item != null)
        {
            TimeWaterCup cup = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_str);
            if (cup != null)
            {
                if (!cup.Forbid)
                {
                    // Strengthening needs CanStrEquip and enough money for the next level of this
                    // item's part; too little money opens the exchange UI.
                    if (!(m_Item as CEquipItem).CanStrEquip())
                    {
                        Client.ShowSystemText(EClientText.E_CT_305);
                        return;
                    }
                    else if (m_Item.Mutable.GetNextStrMoney(m_Item.Const.GetPartID()) > Client.ClientRole.money)
                    {
                        Client.DoTishiCentreSimple(-21007, 1);
                        Client.DoOpenUI(null, "Dymond2Money");
                        return;
                    }
                    CClientSendMessage.SendEquipUpStar(m_Item.m_lItemID, 0);
                }
                else
                {
                    MessageBox mb = new MessageBox();
                    // Coin cost in minutes. Ceiling returns a double, so 125.3 becomes 126 / 60 =
                    // 2.1, which truncates to 2, plus 1 gives 3.
                    int minite = (int)(Math.Ceiling(cup.NowML) / 60) + 1;
                    mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), minite), gameObject,
                        () =>
                        {
                            // Coins are checked when the player confirms, against the cost fixed
                            // when the box opened.
                            if (Client.ClientRole.coin >= minite)
                            {
                                CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.equip_str);
                            }
                            else
                            {
                                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
                            }

                        }, null);
                }
            }
        }
    }

    void OnItemDataChanged(CItem item)
    {
        // Matches by item id, so an updated copy of the shown item replaces it.
        if (m_Item != null && item.m_lItemID == m_Item.m_lItemID)
        {
            Set(item);
            NGUITools.PlaySound(item_data_changed, Helper.GetMusicEffectVal());
            TextTip.Add("Prefab/UI/TextTip", btn.gameObject, CDataMgr.GetText(EClientText.E_CT_311), Color.green, new Vector3(0, 20, 0));
        }
    }
}
