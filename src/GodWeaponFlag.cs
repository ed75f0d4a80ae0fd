/*
 * Shows one barrier as a card. Init stores the main UI object and calls SetBar. SetBar resets the
 * card to its back; for any state other than none it also shows the head image and scene name,
 * with a face sprite for current or finish. A click forwards the barrier to the main UI through
 * OnWeponFlagClick, or shows a notice while the card is unrevealed.
 */
using UnityEngine;

public class GodWeaponFlag : MonoBehaviour
{
    /// <summary>
    /// 翻牌背景
    /// </summary>
    public UITexture BarTex;
    /// <summary>
    /// 牌面
    /// </summary>
    public UISprite BackGround;
    /// <summary>
    /// 关卡名
    /// </summary>
    public UILabel CardName;

    private GameObject mMainUI;
    private Barrier mBar;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="MainUI"></param>
    /// <param name="bar"></param>
    public void Init(GameObject MainUI, Barrier bar)
    {
        mMainUI = MainUI;
        SetBar(bar);
    }

    /// <summary>
    /// 重置当前关卡
    /// </summary>
    /// <param name="bar"></param>
    public void SetBar(Barrier bar)
    {
        // Every element is reset first so a reused card keeps nothing from the barrier it showed
        // before.
        mBar = bar;
        BackGround.spriteName = "cardback";
        BarTex.gameObject.SetActive(false);
        CardName.text = string.Empty;
        //如果已经翻牌给出状态
        if (bar.State != (int)eBarrierState.none)
        {
            if (bar.State == (int)eBarrierState.current)
            {
                BackGround.spriteName = "cardface";
            }
            else if (bar.State == (int)eBarrierState.finish)
            {
                BackGround.spriteName = "cardface_finish";
            }
            BarTex.gameObject.SetActive(true);
            BarTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(bar.Head_img, BarTex, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);
            CardName.text = bar.SceneName;
        }
    }
    void OnClick()
    {
        // When container 0 has no free slots a system text is shown, but the click still goes on
        // to the checks below.
        CContainer con = Client.Inventory.GetContainerEx(0);
        if (con.GetFreeCount() == 0)
        {
            Client.ShowSystemText(EClientText.E_CT_2104);
        }
        if (mBar.State != (int)eBarrierState.none)
        {
            if (mMainUI != null)
            {
                // DontRequireReceiver keeps SendMessage quiet if nothing on the main UI handles
                // OnWeponFlagClick.
                mMainUI.SendMessage("OnWeponFlagClick", mBar, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(10412), 1);
        }

    }



    void OnDestroy()
    {
        mMainUI = null;
        mBar = null;
    }
}
