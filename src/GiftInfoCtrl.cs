/*
 * Fills a gift or rule info panel when the client raises OpenGiftInfo, choosing the title text by
 * gift type and showing the given content. The subscription is made in Awake and removed in
 * OnDestroy, so it stays active while the panel is hidden. OnDisable clears both labels.
 */
using UnityEngine;

public class GiftInfoCtrl : MonoBehaviour 
{
    public UILabel m_content;
    public UILabel m_title;
    
    void Awake()
    {
        Singleton<Client>.Instance.OpenGiftInfo += SetGiftText;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.OpenGiftInfo -= SetGiftText;
    }

    void OnDisable()
    {
        m_content.text = string.Empty;
        m_title.text = string.Empty;
    }

    void SetGiftText( GiftInfoTypes giftType , string content )
    {
        // Types not listed here leave the title unchanged, but the content is still set.
        switch (giftType)
        {
            case GiftInfoTypes.BigGiftBag :
                {
                    m_title.text = CDataMgr.GetText(EClientText.E_CT_3149);
                    break;
                }

            case GiftInfoTypes.NewServerAward :
                {
                    m_title.text = CDataMgr.GetText(EClientText.E_CT_3147);
                    break;
                }
            case GiftInfoTypes.PVPStrideRule:
                {
                    m_title.text = CDataMgr.GetText(EClientText.E_CT_7204);
                    break;
                }
            case GiftInfoTypes.WingRule:
                {
                    m_title.text = CDataMgr.GetText(EClientText.E_CT_7204);
                    break;
                }
        }
        m_content.text = content;
    }

    void OnDestroySelf()
    {
        // Clears the client's first-show flag before the panel destroys itself.
        Singleton<Client>.Instance.IsFirstShowBigGiftInfo = false;
        DestroyObject( gameObject );
    }
}
