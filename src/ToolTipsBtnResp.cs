/*
 * Handles a click on one button of an item tips panel. The button either runs a ToolTipButton
 * callback or common operation, or falls back to a numeric item order passed to
 * ItemOperator.UseOrder. SetData must run before the first click, since OnClick reads the item and
 * panel without null checks. A failed action disables the UIImageButton, and the client's
 * BtnEnable and TipsBtnBuySuccess events, subscribed in Start and removed in OnDestroy, switch it
 * back on.
 */
using UnityEngine;

/// <summary>
/// TipsBtn用的响应类
/// </summary>
public class ToolTipsBtnResp : MonoBehaviour
{
    private CItemProto m_Item;
    private int m_nOrder;
    private GameObject m_Ctrl;  //Tips面板的控制模型，此处是TipsBtn的触发控制该控制模型隐藏自己，tipsUI，用的
    private ToolTipButton m_ToolTipsBtn;

    void Start()
    {
        Singleton<Client>.Instance.BtnEnable += OnBtnEnable;
        Singleton<Client>.Instance.TipsBtnBuySuccess += OnTipsBtnBuySuccess;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.BtnEnable -= OnBtnEnable;
        Singleton<Client>.Instance.TipsBtnBuySuccess -= OnTipsBtnBuySuccess;
    }

    public void SetData(GameObject ctrl, CItemProto item, int order)
    {
        m_Ctrl = ctrl;
        m_Item = item;
        m_nOrder = order;
    }

    public void SetData(GameObject ctrl, CItemProto item, ToolTipButton tipsBtn)
    {
        // The order is fixed to 219 here, but OnClick never reads it when a ToolTipButton is set.
        SetData(ctrl, item, 219);
        m_ToolTipsBtn = tipsBtn;
    }

    private void OnClick()
    {
        if (m_ToolTipsBtn != null)
        {
            if (m_ToolTipsBtn.ClickCallback != null)
            {
                m_ToolTipsBtn.ClickCallback(m_Item);
                // After a callback the panel is always hidden, whatever the callback did.
                m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // A common operation hides the panel on success and disables the button on
                // failure.
                if (ItemOperator.CommonClickOperate(m_Item, m_ToolTipsBtn.ClickCommonOpearte))
                {
                    m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    gameObject.GetComponent<UIImageButton>().enable = false;
                }
            }
        }
        else
        {
            // Selling equipment asks for confirmation first; if the panel has no active
            // CloseExpectTouchThis, the click does nothing.
            if (m_Item.GetFunction() == (int)ItemFunctionType.IFT_EQUIP && m_nOrder == 207 /*卖出*/)
            {
                CloseExpectTouchThis close = m_Ctrl.GetComponent<CloseExpectTouchThis>();
                if (close != null && close.gameObject.active)
                {
                    // Switched off while the box is open and back on in both the confirm and
                    // cancel handlers, each of which then hides the panel.
                    close.enabled = false;
                    MessageBox mb = new MessageBox();
                    string text = string.Format(Client.GetText(3107), (m_Item as CItem).GetColorName());
                    mb.Show(text, gameObject,
                        delegate()
                        {
                            ItemOperator.UseOrder(m_Item, m_nOrder);
                            if (close != null)
                            {
                                close.enabled = true;
                                m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                            }
                        },
                        delegate()
                        {
                            if (close != null)
                            {
                                close.enabled = true;
                                m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                            }
                        });
                }
            }
            else if (m_Item.GetFunction() == (int)ItemFunctionType.IFT_EQUIP && m_nOrder == 242 /*熔炼*/)
            {
                // Smelting hides the panel on success but, unlike the general case below, leaves
                // the button enabled on failure.
                if (ItemOperator.UseOrder(m_Item, m_nOrder))
                {
                    m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (ItemOperator.UseOrder(m_Item, m_nOrder))
            {
                m_Ctrl.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                gameObject.GetComponent<UIImageButton>().enable = false;
            }
        }
    }

    private void OnBtnEnable()
    {
        UIImageButton btn = gameObject.GetComponent<UIImageButton>();
        btn.enable = true;
    }

    private void OnTipsBtnBuySuccess()
    {
        UIImageButton btn = gameObject.GetComponent<UIImageButton>();
        string text = CDataMgr.GetText(EClientText.E_CT_3046);
        // A green text tip appears only if the button was disabled, and the button is then enabled
        // either way.
        if (!btn.enable)
        {
            TextTip.Add("Prefab/UI/TextTip", btn.gameObject, text, Color.green, Vector3.zero);
        }
        btn.enable = true;
    }
}
