/*
 * Shows a poker card's upgrade: the current card, the card it upgrades into, the owned and
 * required counts, and both effects. SetUpGradePoker picks the card and RefreshUI fills the
 * labels. Changes to that card and upgrade results arrive through Client.PokerMgr events, which
 * are subscribed only while the object is enabled. An upgrade result starts the Animator, and
 * OnStopAnimation stops it, restores the cell position, plays the combine effect and refreshes.
 * OnUpGrade sends the upgrade request only when enough copies are owned.
 */
using UnityEngine;

public class PokerUpGradeUIController : MonoBehaviour {
    public UISprite PokerIcon;
    public UISprite PokerNum;
    public UILabel PokerNameLbl;
    public UILabel CountHave;
    public UILabel CountNeed;
    public UILabel EffectNow;
    public UILabel LevelNow;
    public UILabel EffectNext;
    public UILabel LevelNext;
    public PokerCell PokerNowCell;
    public PokerCell PokerNextCell;
    /// <summary>
    /// Both models are set together by SetUpGradePoker, and RefreshUI reads both, so RefreshUI must
    /// not run before that call.
    /// </summary>
    private PokerModel m_PokerNow;
    private PokerModel m_PokerNext;

    private Animator mUpGradeAnimator;

    void OnEnable()
    {
        mUpGradeAnimator = GetComponent<Animator>();
        Client.PokerMgr.OnPokerChange += PokerChange;
        Client.PokerMgr.OnPokerUpgradeResult += PokerUpgradeResult;

        // Before any card is chosen the labels are emptied instead of refreshed, since RefreshUI
        // would read the null models.
        if (m_PokerNow == null)
        {
            ClearUI();
        }
        else
        {
            RefreshUI();
        }
    }
    void OnDisable()
    {
        Client.PokerMgr.OnPokerChange -= PokerChange;
        Client.PokerMgr.OnPokerUpgradeResult -= PokerUpgradeResult;
    }

    void PokerUpgradeResult()
    {
        mUpGradeAnimator.enabled = true;
        // Saves the cell position so OnStopAnimation can put the cell back after the animation has
        // moved it.
        lastPosition = PokerNowCell.transform.localPosition;
    }
    Vector3 lastPosition;
    void OnStopAnimation(int param)
    {
        mUpGradeAnimator.enabled = false;
        PokerNowCell.transform.localPosition = lastPosition;
        GameObjectOperator.PlayGemCombineEffect(PokerNextCell.gameObject, new Vector2(3, 3));
        Client.DoTishiCentre(0, "升级成功", 1);
        RefreshUI();
    }

    void PokerChange(net_protocol.PBPoker poker)
    {
        // Only events for the card on show trigger a refresh, and the null check covers events
        // that arrive before any card is chosen.
        if (m_PokerNow != null && m_PokerNow.PokerId == poker.pokerId)
        {
            RefreshUI();
        }
    }

    public void SetUpGradePoker(int pokerId){
        m_PokerNow = new PokerModel (pokerId);
        // The next model is built from the current card's upgrade id.
        m_PokerNext = new PokerModel (m_PokerNow.PokerUpId);
        RefreshUI();
    }

    void RefreshUI(){
        PokerNowCell.SetPokerInfo (m_PokerNow.PokerId, false);
        PokerNextCell.SetPokerInfo (m_PokerNext.PokerId, false);
        CountHave.text = Client.PokerMgr.GetPokerNum (m_PokerNow.PokerId).ToString();
        CountNeed.text = m_PokerNow.PokerUpCostNum.ToString ();
        // The effect name is followed by its value inside an NGUI color tag. For example, a value
        // of 15 gives " +15".
        EffectNow.text = CDataMgr.GetPublicEffectString (m_PokerNow.PokerEffect) + string.Format("[6fff21] +{0:d}[-]",m_PokerNow.PokerEffectNum);
        LevelNow.text = Client.PokerMgr.GetPokerNum (m_PokerNow.PokerId).ToString();
        EffectNext.text = CDataMgr.GetPublicEffectString (m_PokerNext.PokerEffect) + string.Format("[6fff21] +{0:d}[-]",m_PokerNext.PokerEffectNum);
        LevelNext.text = Client.PokerMgr.GetPokerNum (m_PokerNext.PokerId).ToString();
        SetPokerNameOrIcon();
    }

    void SetPokerNameOrIcon()
    {
        if (m_PokerNow == null)
        {
            return;
        }
        if (m_PokerNow.PokerType != 54 && m_PokerNow.PokerType != 53)  //角色或助手没有图片
        {
            GameObjectOperator.SetGameObjectActive(PokerIcon);
            GameObjectOperator.SetGameObjectActive(PokerNum);
            GameObjectOperator.SetGameObjectUnActive(PokerNameLbl);
            PokerIcon.spriteName = m_PokerNow.PokerSmallIcon;
            PokerNum.spriteName = m_PokerNow.PokerNumIcon;
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(PokerIcon);
            GameObjectOperator.SetGameObjectUnActive(PokerNum);
            GameObjectOperator.SetGameObjectActive(PokerNameLbl);
            PokerNameLbl.text = m_PokerNow.PokerName;
        }
    }

    /// <summary>
    /// Only text labels are cleared; icons and cells keep what they last showed.
    /// </summary>
    void ClearUI(){
        CountHave.text = string.Empty;
        CountNeed.text = string.Empty;
        EffectNow.text = string.Empty;
        LevelNow.text = string.Empty;
        EffectNext.text = string.Empty;
        LevelNext.text = string.Empty;
    }

    void OnClose(){
        Destroy(gameObject);
    }

    void OnUpGrade(){
        // Example: owning 3 with a cost of 5 shows the shortage tip and sends nothing. This needs
        // SetUpGradePoker to have run first.
        if (Client.PokerMgr.GetPokerNum(m_PokerNow.PokerId) >= m_PokerNow.PokerUpCostNum){
            CClientSendMessage.SendPokerUpGrade(m_PokerNow.PokerId);
        }
        else{
            Client.DoTishiCentre(0, "升级需要卡牌不足", 1);
        }
    }
}
