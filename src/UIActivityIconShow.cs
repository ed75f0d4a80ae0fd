/*
 * Shows or hides its game object for one award button type. The object is visible only when the
 * client's visibility flag for that type is set and the role's level is at least a configured
 * level. It rechecks on start, on every experience level change and on every activity icon event.
 */
using UnityEngine;
using ProtoBuf;

public class UIActivityIconShow : MonoBehaviour
{
    public AwardBtn m_BtnType;
    public int ID;
    private int showLevel;
    // Use this for initialization
    void Awake()
    {
        // Handlers are added in Awake and removed in OnDestroy, so a destroyed icon receives no
        // events.
        Singleton<Client>.Instance.ExpLevelChanged += Resfresh;
        Singleton<Client>.Instance.ActivityIconShow += ShowIcon;
        if(ID > 0)
        {
            // If ID is 0 or less, showLevel stays 0.
            showLevel = CDataMgr.GetGameConfig(ID);
        }

    }

    void Start()
    {
        BeShow();
    }

    void OnClick()
    {
        if (m_BtnType == AwardBtn.BigGift)
        {
            CClientSendMessage.SendGetNewGiftPkg();
        }
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= Resfresh;
        Singleton<Client>.Instance.ActivityIconShow -= ShowIcon;
    }

    /// <summary>
    /// Both arguments are ignored, and visibility is recomputed from the shared client state.
    /// </summary>
    void ShowIcon(int btn_type, bool isShow)
    {
        BeShow();
    }

    void Resfresh(bool levelup)
    {
        BeShow();
    }

    void BeShow()
    {
        bool show = Client.AwardBtnsVisiableStatus[(int)m_BtnType];
        if (Client.ClientRole.level < showLevel) show = false;

        gameObject.SetActive(show);
    }
}
