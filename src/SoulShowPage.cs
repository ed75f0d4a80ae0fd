using UnityEngine;

/// <summary>
/// Shows the soul chosen in the soul list: its name and its figure, and the button that activates
/// it from its fragments (shown when the soul can be activated, pressable when there are enough).
/// </summary>
public class SoulShowPage : MonoBehaviour
{
    public GhostAvatar m_GhostAvatar;
    public UILabel m_NameLabel;
    public GameObject m_ActiveBtn;

    private int mGhostId;

    public void SetPage(int ghostId)
    {
        mGhostId = ghostId;
        CItem item = new CItem(ghostId, 0);
        m_NameLabel.text = item.ConstGhost.GetName();
        m_NameLabel.color = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

        ModelPlayer mp = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
        if (mp != null && m_GhostAvatar != null)
        {
            m_GhostAvatar.PlayAnimation(ghostId, Client.GhostMar.GetActorClipByID(mp.Actor), mp.Before, mp.After, item.ConstGhost.GetShowDetial());
        }
    }

    public void SetActiveBtnState(bool showBtn, bool isEnough)
    {
        m_ActiveBtn.SetActive(showBtn);
        UIImageButton btn = m_ActiveBtn.GetComponent<UIImageButton>();
        if (btn != null)
        {
            btn.enable = isEnough;
        }
    }

    void OnActiveBtn()
    {
        CClientSendMessage.SendSoulActive(mGhostId);
    }
}
