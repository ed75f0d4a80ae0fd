/*
 * Pops up a hint for a new equipment item and compares it with what is worn in the same part: the
 * combat power gain and the gains of its two constant effects. Each show clears the labels and
 * fades in, and SetEquipInfo then fills them. The equip button checks the role's level, then
 * either routes through a bind-confirmation prompt or equips at once. Every destruction of the
 * hint notifies the client through DoEquipHintClose.
 */
using UnityEngine;

public class EquipImproveHint : MonoBehaviour
{
    public ItemCell EquipCell;
    public UILabel Effect1Lbl;
    public UILabel Effect2Lbl;
    public UILabel EquipMaskLbl;
    public UILineFlowLayout LineFlowLayout;
    private CEquipItem mEquip;

    #region MonoBehaviour
    /// <summary>
    /// Clears the previous contents before the fade-in, so stale values never flash up.
    /// </summary>
    void OnEnable()
    {
        ClearUI();
        var fade = GameObjectOperator.GetOrAddComponent<UIFade>(gameObject);
        fade.ShowUI();
    }

    /// <summary>
    /// Destroying the object leads to OnDestroy, which sends the close notification.
    /// </summary>
    void TweenColorEnd()
    {
        GameObject.Destroy(gameObject);
    }

    #endregion
    #region public method


    /// <param name="equip">传进来的物品为当前需要行驶的装备，默认显示原有的装备信息</param>
    public void SetEquipInfo(CEquipItem equip)
    {
        if (equip == null)
        {
            return;
        }
        mEquip = equip;
        EquipCell.SetItem(mEquip);
        int cmb = 0;
        int wornValue0 = 0;
        int wornValue1 = 0;
        CEquipItem orgEquip;
        // If nothing is worn in that part, cmb, wornValue0 and wornValue1 stay 0, so the gains equal
        // the new item's full values. With combat 1200 over a worn 1000, it shows +200.
        CItem tempEquip = Client.Inventory.GetEquipBag().LookItem(equip.GetPartId());

        if (tempEquip != null)
        {
            orgEquip = tempEquip as CEquipItem;
            cmb = orgEquip.CombatPower;
            ConstantEquipAttribOne tempOne = orgEquip.GetConstEffect0();
            wornValue0 = tempOne == null ? 0 : tempOne.Value;
            tempOne = orgEquip.GetConstEffect1();
            wornValue1 = tempOne == null ? 0 : tempOne.Value;
        }
        EquipMaskLbl.text = ColorOperation.MakeYellowColor(CDataMgr.GetText(40004) + " +" + (mEquip.CombatPower - cmb));
        ConstantEquipAttribOne effect = mEquip.GetConstEffect0();
        if (effect != null)
        {
            // Compared slot by slot: the first effect against the worn first effect. A new value
            // of 80 over a worn 50 shows ": 80(+30)".
            Effect1Lbl.text = CDataMgr.GetPublicEffectString(effect.Effect) + ColorOperation.MakeGreenColor(": " + effect.Value + "(+" + (effect.Value - wornValue0) + ")");
        }
        else 
        {
            // A missing effect hides its label; ClearUI only empties text and does not reactivate
            // it.
            GameObjectOperator.SetGameObjectUnActive(Effect1Lbl);
        }
        effect = mEquip.GetConstEffect1();
        if (effect != null)
        {
            Effect2Lbl.text = CDataMgr.GetPublicEffectString(effect.Effect) + ColorOperation.MakeGreenColor(": " + effect.Value + "(+" + (effect.Value - wornValue1) + ")");
        }
        else 
        {
            GameObjectOperator.SetGameObjectUnActive(Effect2Lbl);
        }
    }

    #endregion
    #region private method
    void ClearUI()
    {
        EquipCell.SetItem(null);
        EquipCell.IsShowEquipUpGradeHint = true;
        Effect1Lbl.text = string.Empty;
        Effect2Lbl.text = string.Empty;
        EquipMaskLbl.text = string.Empty;
    }
    #endregion
    #region Button
    /// <summary>
    /// A level that is too low shows a message and closes the hint. An unbound item disables the
    /// touch-outside close so the bind prompt can run, and DoEquipItem is then passed as its
    /// callback. A bound item equips at once and closes.
    /// </summary>
    void OnEquipItem()
    {
            if (mEquip == null)
            {
                return;
            }
            if (!mEquip.CheckRoleLevel())
        {
            Client.ShowSystemText(EClientText.E_CT_1100);
            GameObject.Destroy(this.gameObject);
            return;
        }
        if (!mEquip.m_bBind)
        {
            GetComponent<RealCloseIfNotTouchThis>().enabled = false;
            ClientOperator.CheckIfItemIsBind(mEquip, DoEquipItem, 15032, null); //穿戴绑定的装备时需提示
        }
        else
        {
            DoEquipItem(null);
            GameObject.Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Sends the use-item request with -1 as the second argument. The open-UI-after flag is true
    /// only when the role's level is strictly above the configured value.
    /// </summary>
    void DoEquipItem(CItemProto item)
    {
        CClientSendMessage.SendUseItem(mEquip.m_lItemID, -1L);
        Debug.Log("player level:" + Client.ClientRole.level);
        Debug.Log(CDataMgr.GetGameConfig(236));
        if (Client.ClientRole.level > CDataMgr.GetGameConfig(236))//判断是否开启了装备提升
        {
            Singleton<Client>.Instance.IsDoOpenUIAfterItemSet = true;
        }
        else
        {
            Singleton<Client>.Instance.IsDoOpenUIAfterItemSet = false;
        }
    }

    void OnClose()
    {
        GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// Runs on every destruction path: the close button, the tween end, a level failure or
    /// equipping.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.DoEquipHintClose();
    }

    #endregion
}
