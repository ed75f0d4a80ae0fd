/*
 * Shows the detail view of the current god weapon. Each time it is enabled, it plays the weapon's
 * animation, creates one soul slot per position from the weapon manager and fills the slots.
 * RefreshUI, which the client's weapon refresh event also triggers, empties every slot and places
 * each god soul into the slot at its pos index. It then fills the resonance and element text from
 * the weapon's attribute summary. Closing the view or opening the magic box destroys the slots, so
 * the next enable recreates them.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponDetailController : MonoBehaviour
{
    public UILabel m_gongming;
    public UILabel m_element;
    public GameObject m_soulPrefab;
    public GameObject m_soulParent;
    public WeaponAvatar avatar;
    private void Awake()
    {
        // Subscribed once here. RefreshUI returns early while the object is inactive, so events
        // received while the view is hidden are ignored.
        Singleton<Client>.Instance.RefreshWeaponUI += RefreshUI;
    }
    private void OnEnable()
    {
        // InitWeapon adds slots without clearing; the close and magic-box handlers destroy the old
        // ones first.
        InitWeapon();
        RefreshUI();
    }
    private void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshWeaponUI -= RefreshUI;
        this.ClearGodSoul();
        this.avatar=null;

    }
    private void ClearGodSoul()
    {
        if (m_soulParent != null)
        {
            var godSouls = m_soulParent.GetComponentsInChildren<ItemCellProto>();
            if (godSouls != null)
            {
                for (int i = 0; i < godSouls.Length; i++)
                {
                    // Destroy takes effect at the end of the frame, so the slot objects still
                    // exist for the rest of this frame.
                    Destroy(godSouls[i].gameObject);
                }
            }
        }
    }
    private void InitWeapon()
    {
        string clipName = CDataMgr.GodWeapon.GetData<string>(Client.GodWeaponMgr.CurWeaponID, WDB_GodWeapon.GWAnimation);
        avatar.PlayAnimation(clipName, 0);

        // Creates one slot per returned position, placed at that local position.
        var vectors = Client.GodWeaponMgr.GetPositionFromCurWeapon();
        for (int i = 0; i < vectors.Length; i++)
        {
            var itemGo = NGUITools.AddChild(m_soulParent, m_soulPrefab);
            itemGo.transform.localPosition = vectors[i];
        }
    }
    // 刷新 神灵信息
    private void RefreshUI()
    {
        if (!gameObject.active)
        {
            return;
        }

        var atteribute = Client.GodWeaponMgr.GetCurWeaponAttribute();

        List<net_protocol.PBGodSoul> godList = Client.GodWeaponMgr.GetGodSoulFromCurWeapon();
        var godSouls = m_soulParent.GetComponentsInChildren<ItemCellProto>();
        // Slots are emptied first so that any slot without a soul in the list shows as empty.
        for (int i = 0; i < godSouls.Length; i++)
        {
            godSouls[i].Empty();
        }
        for (int i = 0; i < godList.Count; i++)
        {
            net_protocol.PBGodSoul soul = godList[i];
            CItem item = new CItem();
            // The soul's values are packed into a string of the form val=..#lvl=..#e=..#r=.. for
            // CItem.Init.
            string param = string.Format("val={0}#lvl={1}#e={2}#r={3}",
                soul.soul_value, soul.level, soul.element, soul.rare_value);
            item.Init(soul.god_soul_id, 0, 0, param, null);
            item.MutableGodGhost.Pos = soul.pos;
            // Each soul gets the sum of the resonance rate and the element rate as its bonus.
            item.MutableGodGhost.AttrPlus = atteribute.gongmingRate + atteribute.elementRate; ;
            item.m_shopType = BagPageType.eBPT_God;
            // The soul's pos picks the slot, so pos must lie within the slots that InitWeapon
            // created.
            godSouls[soul.pos].SetItemProto(item);
        }
        // When full, the element text starts as E_CT_3126. It is replaced by the same-element text
        // when isSameSoul is set, and again by the element-rate text when that rate is above zero,
        // so the last case that applies wins. Rates are shown multiplied by 100, so 0.15 shows as
        // 15.
        if (atteribute.isFull)
        {
            m_gongming.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3125), atteribute.soulLowLv, atteribute.gongmingRate * 100f);

            m_element.text = CDataMgr.GetText(EClientText.E_CT_3126);
            if (atteribute.isSameSoul)
            {
                m_element.text = Client.GodWeaponMgr.GetSameElementAttr(atteribute.soulElement, atteribute.gongmingRate);
            }
            if (atteribute.elementRate>0)
            {
                m_element.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3128), atteribute.elementRate * 100f);
            }
        }
        else
        {
            m_gongming.text = CDataMgr.GetText(EClientText.E_CT_3124);
            m_element.text = CDataMgr.GetText(EClientText.E_CT_3126);
        }
    }
    private void OnOpenMagicBox()
    {
        ClearGodSoul();
        Client.DoUINodeShow("WeaponListUI", true);
        Client.DoUINodeShow("MagicBoxUI", true);
    }
    /// <summary>
    /// Shows the weapon list again, reports the close for the current weapon, and makes the weapon
    /// view visible with its animation refreshed.
    /// </summary>
    private void OnCloseUI()
    {
        ClearGodSoul();
        Client.DoUINodeShow("WeaponListUI", true);
        Client.DoCloseGodSoulDetail(Client.GodWeaponMgr.CurWeaponID);
        WeaponController.Instance().Visiable = true;
        WeaponController.Instance().RefreshAnimation();
    }
    private void OnBagOrder()
    {
        if (Client.Inventory.NeedRearrange(BagUIController.UIBagEnum))
        {
            CClientSendMessage.SendInventoryRearrange(BagUIController.UIBagEnum);
        }
    }
}
