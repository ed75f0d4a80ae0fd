/*
 * Presents one recharge option, held in payCfg, as a button. ShowUI fills the price, icon,
 * type-specific text, activity flags and bonus-percent line from payCfg. FreshActivityFlag later
 * resyncs only the activity award and flags. A click forwards payCfg to target by method name
 * through SendMessage, and press and release toggle the selection highlight.
 */
using UnityEngine;
using System;




public class miPayClick : MonoBehaviour
{
    public int m_pos;
    public miPayUI target;
    public string functionName;
    public UITexture m_Icon;
    [HideInInspector]
    public int m_Type;

    public UILabel m_MoneyLbl;
    public GameObject m_Node;
    public UILabel m_MonthCardTitle;
    public UILabel m_RedDiamondCount;
    public PayConfig payCfg;
    public GameObject m_SelectBg;
    public GameObject m_upFlag;
    public GameObject m_downFlag;
    public UILabel m_AwardLbl;

    public GameObject m_AddInfoObj;
    public UILabel m_addInfo;
    void OnClick()
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            // DontRequireReceiver means nothing is raised if target has no method named
            // functionName.
            target.SendMessage(functionName, payCfg, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Show(bool isVisable)
    {
        gameObject.SetActive(isVisable);
    }

    public void ShowUI()
    {
        Show(true);
        m_SelectBg.SetActive(false);
        // Shows the price followed by the currency text, e.g. Price 6 gives "6" plus text 3100.
        m_MoneyLbl.text = string.Format("{0}{1}", payCfg.Price, CDataMgr.GetText(3100));
        Shader unlitShader = Shader.Find("Unlit/Transparent Colored");
        Material unlitMaterial = new Material(unlitShader);
        m_Icon.material = unlitMaterial;
        m_Icon.material = Singleton<TextureMgr>.Instance.GetMaterialPath("Textures/UI/Icon/" + payCfg.Icon, m_Icon, TextureMgr.TextureResizeType.ResizeBasedOnOrigin, false);
        m_Icon.MakePixelPerfect();
        // Type 1 shows the diamond count and type 2 the month-card title; any other type changes
        // neither.
        switch(payCfg.Type)
        {
            //钻石充值,显示钻石数量
            case 1:
                Helper.SetGameObjVisible(m_MonthCardTitle.gameObject, false);
                m_RedDiamondCount.text = "X" + payCfg.Number;
                break;
            //月卡充值,显示月卡标题
            case 2:
                Helper.SetGameObjVisible(m_Node, false);
                m_MonthCardTitle.text = CDataMgr.GetText(30140);
                break;
        }

        //是否处于活动中
        if (payCfg.isOpen)
        {
            // ShowUI only turns the flags on, so a closed activity leaves them as they were, while
            // FreshActivityFlag sets them either way.
            m_upFlag.SetActive(true);
            m_downFlag.SetActive(true);
            m_AwardLbl.text = payCfg.award_amount.ToString();
                
        }

        // The bonus line appears only for a positive addPrecent, which fills text E_CT_800131 as
        // its format argument.
        if (payCfg.addPrecent > 0)
        {
            GameObjectOperator.SetGameObjectActive(m_AddInfoObj);
            if (m_addInfo != null)
                m_addInfo.text = string.Format(CDataMgr.GetText(EClientText.E_CT_800131), payCfg.addPrecent);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_AddInfoObj);
        }
    }

    public void FreshActivityFlag()
    {
        m_AwardLbl.text = payCfg.award_amount.ToString();
        m_upFlag.SetActive(payCfg.isOpen);
        m_downFlag.SetActive(payCfg.isOpen);

    }
    void OnPress()
    {
        m_SelectBg.SetActive(true);
    }

    void OnRelease()
    {
        m_SelectBg.SetActive(false);
    }
}
