/*
 * Shows the upgrade panel for one virtue and sends its upgrade and bless requests. SetData, or the
 * WingMgr RefreshWingVirtueUI event, passes in a St_Virtue. RefreshData stores it in mCurVirtue
 * and fills the labels, icon and slider from the level tables, the current wing and the role. The
 * button handlers build their network messages from mCurVirtue, so SetData must run before any of
 * them. Results come back through the event, which refreshes the panel and, for a lost or
 * successful upgrade, floats a red or green tip.
 */
using UnityEngine;
using net_protocol;

public class UpgradeVirtueUIController : MonoBehaviour 
{
    public UILabel Lbl_WingName;
    public UILabel Lbl_VirtueName;
    public UILabel Lbl_Attr_01;
    public UILabel Lbl_Attr_02;
    public UILabel Lbl_SuccessNum;
    public UILabel Lbl_CostNum;
    public UILabel Lbl_MoneyCost;
    public UILabel Lbl_WingLightNum;
    public UILabel Lbl_UpgradeNum;
    public UILabel Lbl_Money;
    public UISprite VirtueSp;
    public UISlider Slider;
    public GameObject BlessBtn;
    public GameObject RedBtn;
    public GameObject BlueBtn;
    public GameObject TipParent;
    /// <summary>
    /// Last virtue passed to RefreshData; the getters and button handlers read its ID, Level and
    /// GodPoint.
    /// </summary>
    St_Virtue mCurVirtue;
    void OnEnable() 
    {
        // Subscribed here and removed in OnDisable, so a hidden panel gets no refresh events.
        Client.WingMgr.RefreshWingVirtueUI += OnRefreshWingVirtueUI;
    }

    void OnDisable()
    {
        Client.WingMgr.RefreshWingVirtueUI -= OnRefreshWingVirtueUI;
    }

    void OnRefreshWingVirtueUI(St_Virtue virtue, UpgreadeType type)
    {
        RefreshData(virtue);

        // None only refreshes; Lost and Success also float a colored tip under TipParent, offset
        // 20 units up.
        switch (type) {
            case UpgreadeType.None:
                break;
            case UpgreadeType.Lost:
                TextTip.Add("Prefab/UI/TextTip", TipParent, CDataMgr.GetText((int)EClientText.E_CT_7295), Color.red, new Vector3(0, 20, 0));
                break;
            case UpgreadeType.Success:
                TextTip.Add("Prefab/UI/TextTip", TipParent, CDataMgr.GetText((int)EClientText.E_CT_312), Color.green, new Vector3(0, 20, 0));
                break;
        }
        // Hidden even when bBless is set, then shown again from the LightEffect.PlayEffect
        // callback, so the button comes back with the effect rather than at once.
        BlessBtn.SetActive(false);
        if (virtue.bBless) {
            LightEffect.PlayEffect(BlessBtn, 1.6f, () => {
                BlessBtn.SetActive(true);
            });
        }
    }

    public void SetData(St_Virtue virtue)
    {
        // Unlike the event path, the first setup shows the bless button at once without an effect.
        BlessBtn.SetActive(virtue.bBless);
        RefreshData(virtue);
    }

    void RefreshData(St_Virtue virtue)
    {
        mCurVirtue = virtue;
        Lbl_WingName.text = WDB_VirtueLevel.GetVirtueLevelName(mCurVirtue.Level);
        Lbl_VirtueName.text = string.Format("[{0:s}]{1:s}{2:s}", mCurVirtue.nameColor, mCurVirtue.ViName, "[-]");
        Lbl_Attr_01.text = GetVirtueAttr(1);
        Lbl_Attr_02.text = GetVirtueAttr(2);
        Lbl_SuccessNum.text = GetSuccessStr();
        Lbl_CostNum.text = WDB_VirtueLevel.GetVirtueUpgradeLightCost(mCurVirtue.Level).ToString();
        int moneyCost = WDB_VirtueLevel.GetVirtueUpgradeMoneyCost(mCurVirtue.Level);
        Lbl_MoneyCost.text = Helper.GetBagItemNum(moneyCost);
        Lbl_WingLightNum.text = Client.WingMgr.CurWing.GodFeatherNum.ToString();
        // Text is a localized prefix then current/max god points, such as 40/100.
        Lbl_UpgradeNum.text = CDataMgr.GetText((int)EClientText.E_CT_7296) + mCurVirtue.GodPoint.ToString() + "/" + WDB_VirtueLevel.GetVirtueGodPointMaxValue(mCurVirtue.Level).ToString();
        Lbl_Money.text = Helper.GetBagItemNum(Client.ClientRole.money);
        VirtueSp.spriteName = WDB_VirtueLevel.GetUpgradeIconName(mCurVirtue.Level);
        VirtueSp.gameObject.transform.localScale = new Vector3(84, 84, 1);
        // The float cast avoids integer division: 40 of 100 gives 0.4 rather than 0.
        Slider.sliderValue = (float)mCurVirtue.GodPoint / WDB_VirtueLevel.GetVirtueGodPointMaxValue(mCurVirtue.Level);
    }

    string GetVirtueAttr(int type)
    {
        string attrStr = string.Empty;
        WDBData Buffers = CDataMgr.MBuffers;
        if (Buffers != null)
        {
            // Buff ID comes from this virtue, the role's occupation and the slot type (1 or 2 from
            // RefreshData); its name comes from the buffer table.
            int attrId = WDB_WingVirtue.GetVirtueAttr(mCurVirtue.ID, Client.ClientRole.occupation, type);
            attrStr = Buffers.GetData<string>(attrId, WDB_MBuffer.Name);
            int attrNum = WDB_VirtueLevel.GetVirtueAttrNum(mCurVirtue.ID, mCurVirtue.Level, type);
            attrStr += string.Format("[{0:s}]{1:s}{2:s}", "6fff21", "+" + attrNum.ToString(), "[-]");
            if (Client.WingMgr.CurWing.Level > 0) 
            {
                // Wing bonus scales attrNum by a table factor in ten-thousandths with integer
                // division: attrNum 50 and factor 2000 give 50*2000/10000 = 10. A result under 1
                // adds no bonus text.
                int wingAttrNum = attrNum * WDB_WingWing.GetWingAttrNum(Client.WingMgr.CurWing.Level) / 10000;
                if (wingAttrNum > 0)
                {
                    attrStr += string.Format("[{0:s}]{1:s}{2:s}", "ffff00", " (+" + wingAttrNum.ToString() + ")", "[-]");
                }
            }
        }
        return attrStr;
    }

    string GetSuccessStr()
    {
        float redNum = WDB_VirtueLevel.GetBassSuccessNum(mCurVirtue.Level);
        string successStr = string.Empty;
        // Chance is the base rate plus the remaining share scaled by god-point progress. For base
        // 0.5 and 40 of 100 points: 0.5*40/100 = 0.2, floored to 20, plus 50 gives 70 percent.
        // GetWingUpdatePercent turns that into display text and a color.
        float godPointRate = (1 - redNum) * mCurVirtue.GodPoint / WDB_VirtueLevel.GetVirtueGodPointMaxValue(mCurVirtue.Level);
        godPointRate = Mathf.Floor(godPointRate * 100);
        int percent = Mathf.RoundToInt(godPointRate);
        percent = percent + (int)(redNum * 100);
        string successNum = string.Empty;
        string percentColor = string.Empty;
        WDB_WingPercent.GetWingUpdatePercent(percent, ref successNum, ref percentColor);
        successStr = string.Format("[{0:s}]{1:s}{2:s}", percentColor, successNum, "[-]");
        return successStr;
    }

    void OnDymondBtn()
    {
        int diamondCost = WDB_VirtueLevel.GetVirtueUpgradeDymondCost(mCurVirtue.Level);
        int moneyCost = WDB_VirtueLevel.GetVirtueUpgradeDymondMoneyCost(mCurVirtue.Level);
        string moneyStr = Helper.GetBagItemNum(moneyCost);

        MessageBox newBox = new MessageBox();
        // Asks for confirmation, showing the diamond and money costs; only the OK callback sends,
        // reading mCurVirtue at that moment.
        newBox.Show(string.Format(CDataMgr.GetText((int)EClientText.E_CT_7282), diamondCost, moneyStr), gameObject, () => {
            C2SUpgradeVirtue tmpMsg = new C2SUpgradeVirtue();
            tmpMsg.id = mCurVirtue.ID;
            tmpMsg.isUseDiamond = true;
            Client.NetWork.SendNetMessage<C2SUpgradeVirtue>(NetOpcodes_C2SEnum.C2S_WING_UPGRADE_VIRTUE, tmpMsg);
        }, null);
    }

    void OnUpgradeBtn()
    {
        C2SUpgradeVirtue tmpMsg = new C2SUpgradeVirtue();
        tmpMsg.id = mCurVirtue.ID;
        tmpMsg.isUseDiamond = false;
        Client.NetWork.SendNetMessage<C2SUpgradeVirtue>(NetOpcodes_C2SEnum.C2S_WING_UPGRADE_VIRTUE, tmpMsg);
    }

    void OnBlessBtn()
    {
        int redCost = WDB_WingConfig.GetUpgradeVirtueRedCost();
        MessageBox newBox = new MessageBox();
        newBox.Show(string.Format(CDataMgr.GetText((int)EClientText.E_CT_7283), redCost), gameObject, () => {
            PBInt msg = new PBInt();
            msg.int_value = mCurVirtue.ID;
            Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_WING_USE_BLESS, msg);
            // Hidden as soon as the bless request is sent; only a later SetData or refresh event
            // shows it again.
            BlessBtn.SetActive(false);
        }, null);
    }
}
