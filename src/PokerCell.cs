/*
 * Renders one card face or card back from a PokerModel built from a card id, filling corner,
 * centre and border sprites and resizing the number sprites for jokers. SetPokerInfo stores the
 * model and the piece flag, then RefreshPokerInfo switches between front and back. When a model
 * exists it also fills the sprites, the combine count corner and the optional piece overlay.
 * OnEnable repeats the refresh, so a cell set up while inactive is redrawn when shown. A mask
 * sprite can cover the card at once or fade in over 0.3 seconds, and PokerCellScale reads it
 * through MaskSprite.
 */
using UnityEngine;
using net_protocol;

public class PokerCell : MonoBehaviour
{
    #region params
    /// <summary>
    /// Null means the cell shows its back; every refresh step checks it before reading sprite
    /// names.
    /// </summary>
    private PokerModel m_PokerModel;
    public PokerModel PokerModel { get { return m_PokerModel; } }
    #endregion

    #region public

    public UISprite LeftTopCard;
    public UISprite LeftTopNum;
    public UISprite MiddleBigCard;
    public UISprite RightBottomCard;
    public UISprite RightBottomNum;
    public GameObject Boder;
    public GameObject PokerBack;
    public GameObject PokerFront;
    public GameObject PokerCorner;

    /// <summary>
    /// SetMask covers the card only when this is true and the player holds none of the card.
    /// </summary>
    public bool IsMaskWhenNotHave;

    #endregion
    #region private
    private UISprite mMaskSprite;
    public UISprite MaskSprite { get { return mMaskSprite; } }
    /// <summary>
    /// Set by both SetPokerInfo overloads and read by SetPokerPiece; when false the piece overlay
    /// is hidden whatever the card.
    /// </summary>
    private bool mIsShowPiece;

    /// <summary>
    /// Created from PokerPiecePrefab the first time it is needed, then only switched active or
    /// inactive, so the cell holds at most one overlay child.
    /// </summary>
    private GameObject mPokerPiece;

    /// <summary>
    /// Loaded in Awake; when it is null, SetPokerPiece returns at once.
    /// </summary>
    private GameObject PokerPiecePrefab;

    #endregion

    #region constant
    /// <summary>
    /// Jokers get a taller number scale and different anchor points than ordinary cards;
    /// SetPokerNumberScale picks one set by PokerType.
    /// </summary>
    public static Vector3 JokerScale = new Vector3(22f, 120f, 1f);
    public static Vector3 JokerLeftPos = new Vector3(-38f, 57f, 0f);
    public static Vector3 JokerRightPos = new Vector3(77f, -88f, 0f);

    public static Vector3 CommonScale = new Vector3(22f, 29f, 1f);
    public static Vector3 CommonLeftPos = new Vector3(-38f, 93f, 0f);
    public static Vector3 CommonRightPos = new Vector3(69f, -134f, 0f);

    private static string PokerPiecePath = "HeroPoker/PokerPieces";
    #endregion

    void Awake()
    {
        if (PokerPiecePrefab == null)
        {
            // Resources.Load returns null when nothing exists at the path, and the as-cast then
            // leaves the field null.
            PokerPiecePrefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerPiecePath), typeof(GameObject)) as GameObject;
        }
    }

    /// <summary>
    /// For a positive id, an existing model with the same id makes the call return early, so
    /// neither the piece flag nor the display changes; any other positive id builds a fresh
    /// PokerModel. Zero or a negative id clears the model and turns the card to its back. Example:
    /// calling with 12 and then 12 again with a different showPiece leaves the second call with no
    /// effect.
    /// </summary>
    public void SetPokerInfo(int pokerId, bool showPiece = false)
    {
        if (pokerId > 0)
        {
            if (m_PokerModel != null)
            {
                if (m_PokerModel.PokerId == pokerId)
                {
                    return;
                }
            }
            m_PokerModel = new PokerModel(pokerId);
        }
        else {
            m_PokerModel = null;
        }
        mIsShowPiece = showPiece;
        RefreshPokerInfo();
    }

    /// <summary>
    /// Unlike the id overload this always replaces the model and refreshes; a null model turns the
    /// card to its back.
    /// </summary>
    public void SetPokerInfo(PokerModel pokerModel , bool showPiece = false)
    {
        m_PokerModel = pokerModel;
        mIsShowPiece = showPiece;
        RefreshPokerInfo();
    }

    void OnEnable()
    {
        // Together with the negative Y scale set in SetPokerNumberScale, this turns the
        // bottom-right number so it mirrors the top-left one.
        RightBottomNum.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        RefreshPokerInfo();
    }

    private void SetFrontOrBack()
    {
        if (m_PokerModel == null)
        {
            // The state checks skip SetActive when the object already has the wanted state.
            if (!PokerBack.activeSelf || !PokerBack.activeInHierarchy)
            {
                PokerBack.SetActive(true);
            }
            if (PokerFront.activeSelf && PokerFront.activeInHierarchy)
            {
                PokerFront.SetActive(false);
            }

            // With no model the piece overlay is hidden along with the front.
            if (mPokerPiece != null)
            {
                mPokerPiece.SetGameObjectUnActive();
            }
        }
        else
        {
            if (PokerBack.activeSelf && PokerBack.activeInHierarchy)
            {
                PokerBack.SetActive(false);
            }
            if (!PokerFront.activeSelf || !PokerFront.activeInHierarchy)
            {
                PokerFront.SetActive(true);
            }
        }
    }

    private void RefreshPokerInfo()
    {
        // Runs first so the back still shows when the method returns early for a null model.
        SetFrontOrBack();

        if (m_PokerModel == null)
        {
            return;
        }
        SetSprite(LeftTopCard , m_PokerModel.PokerSmallIcon);
        SetSprite(LeftTopNum , m_PokerModel.PokerNumIcon);
        SetSprite(MiddleBigCard, m_PokerModel.PokerBigIcon);
        SetSprite(RightBottomCard, m_PokerModel.PokerSmallIcon);
        SetSprite(RightBottomNum, m_PokerModel.PokerNumIcon);
        SetBorder(Boder, m_PokerModel.PokerBorderIcon);

        // Scale and position are reset on each refresh because the same cell can switch between a
        // joker and an ordinary card.
        SetPokerNumberScale();
        SetPokerPiece();
        SetPokerCorner();
    }

    private void SetPokerCorner()
    {
        if (PokerCorner == null)
        {
            return;
        }
        int howMuch = 0;
        // The assignment inside the condition runs only when a model exists; a count of zero or
        // less hides the corner. Example: a count of 3 activates the corner and writes "3" into
        // its first UILabel child, inactive children included.
        if(m_PokerModel == null || (howMuch = m_PokerModel.GetHowMuchPokerCanBeCombine()) <= 0)
        {
            GameObjectOperator.SetGameObjectUnActive(PokerCorner);
            return;
        }
        GameObjectOperator.SetGameObjectActive(PokerCorner);
        PokerCorner.GetComponentsInChildren<UILabel>(true)[0].text = howMuch.ToString();
    }

    /// <summary>
    /// Checks run in order: no prefab stops everything, a false piece flag hides the overlay, and a
    /// null model stops. Then the overlay is hidden when GetPokerNum reports at least one of this
    /// card, and shown or created otherwise, so it appears only for cards the player does not hold.
    /// </summary>
    public void SetPokerPiece()
    {
        if (PokerPiecePrefab == null)
        {
            return;
        }

        if (!mIsShowPiece)
        {
            mPokerPiece.SetGameObjectUnActive();
            return;
        }

        if (m_PokerModel == null)
        {
            return;
        }

        if (Client.PokerMgr.GetPokerNum(m_PokerModel.PokerId) > 0)
        {
            mPokerPiece.SetGameObjectUnActive();
        }
        else{
            if (mPokerPiece != null)
            {
                GameObjectOperator.SetGameObjectActive(mPokerPiece);
            }
            else
            {
                // Kept in mPokerPiece so later calls reuse this child instead of adding another.
                mPokerPiece = NGUITools.AddChildNotLoseScale(this.gameObject, PokerPiecePrefab, null);
            }
        }
    }

    public void RemovePokerPiece()
    {
        GameObjectOperator.SetGameObjectUnActive(mPokerPiece);
    }
    /// <summary>
    /// Follows the same reuse rule as SetPokerPiece but ignores the piece flag and how many of the
    /// card are held.
    /// </summary>
    public void AddPokerPiece()
    {
        if (mPokerPiece != null)
        {
            GameObjectOperator.SetGameObjectActive(mPokerPiece);
        }
        else
        {
            mPokerPiece = NGUITools.AddChildNotLoseScale(this.gameObject, PokerPiecePrefab, null);
        }
    }

    //没有本牌时，蒙层盖住本牌
    private void SetMask()
    {
        // The mask goes on only when IsMaskWhenNotHave is set and either no model exists or the
        // player holds none of the card.
        if (!IsMaskWhenNotHave)
        {
            RemoveMaskSprite();
            return;
        }
        if (m_PokerModel != null && Client.PokerMgr.GetPokerNum(m_PokerModel.PokerId) > 0)
        {
            RemoveMaskSprite();
            return;
        }
        AddMaskSprite();
    }

    /// <summary>
    /// The mask is created once as a sliced sprite on this object, using the number sprite's atlas.
    /// Each call resizes it to the bounds of all widgets under this transform so it covers the
    /// whole card.
    /// </summary>
    public void AddMaskSprite(bool isImmediate = true)
    {
        if (mMaskSprite == null)
        {
            mMaskSprite = NGUITools.AddWidget<UISlicedSprite>(gameObject);
            mMaskSprite.atlas = LeftTopNum.atlas;
            mMaskSprite.spriteName = "alpha_mengban";
        }
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        mMaskSprite.transform.localScale = b.size;
        if (isImmediate)
        {
            Color c = mMaskSprite.color;
            c.a = 1;
            mMaskSprite.color = c;
            GameObjectOperator.SetGameObjectActive(mMaskSprite);
        }
        else
        {
            // The fade-in starts from alpha 0 and tweens to 1 over 0.3 seconds.
            Color c = mMaskSprite.color;
            c.a = 0;
            mMaskSprite.color = c;
            c.a = 1;
            GameObjectOperator.SetGameObjectActive(mMaskSprite);
            TweenColor.Begin(mMaskSprite.gameObject, 0.3f, c);
        }
    }

    /// <summary>
    /// The non-immediate path only tweens alpha to 0 and leaves the object active.
    /// PokerCellScale.RefreshScale checks that active state and alpha before fading the mask back
    /// in.
    /// </summary>
    public void RemoveMaskSprite(bool isImmediate = true)
    {
        if (mMaskSprite == null)
        {
            return;
        }
        if (isImmediate)
        {
            mMaskSprite.SetGameObjectUnActive();
        }
        else
        {
            Color c = mMaskSprite.color;
            c.a = 0;
            TweenColor.Begin(mMaskSprite.gameObject, 0.3f, c);
        }
    }

    //设置数字缩放，让红桃之类别那么细
    private void SetPokerNumberScale()
    {
        if (m_PokerModel == null)
        {
            return;
        }
        if (m_PokerModel.PokerType == (int)EPokerType.BlackJoker || m_PokerModel.PokerType == (int)EPokerType.RedJoker)
        {
            LeftTopNum.transform.localScale = JokerScale;
            // Negative Y flips the bottom number vertically for the upside-down corner.
            RightBottomNum.transform.localScale = new Vector3(JokerScale.x, -JokerScale.y, 0f);
            LeftTopNum.transform.localPosition = JokerLeftPos;
            RightBottomNum.transform.localPosition = JokerRightPos;
        }
        else
        {
            LeftTopNum.transform.localScale = CommonScale;
            RightBottomNum.transform.localScale = new Vector3(CommonScale.x, -CommonScale.y, 0f);
            LeftTopNum.transform.localPosition = CommonLeftPos;
            RightBottomNum.transform.localPosition = CommonRightPos;
        }
    }

    private void SetSprite(UISprite sprite, string spriteName)
    {
        // An empty name hides the sprite only if it is currently visible. A hidden sprite is
        // re-shown here when a name arrives later.
        if (string.IsNullOrEmpty(spriteName))
        {
            if (sprite.gameObject.activeSelf && sprite.gameObject.activeInHierarchy)
            {
                sprite.gameObject.SetActive(false);
            }
            return;
        }
        if (!sprite.gameObject.activeSelf)
        {
            sprite.gameObject.SetActive(true);
        }
        // Assigns the name only when it differs.
        if (!string.Equals(sprite.spriteName, spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// The parent is activated before the search because GetComponentsInChildren without arguments
    /// skips inactive objects; every UISprite found gets the same name.
    /// </summary>
    private void SetBorder(GameObject parent, string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            parent.SetGameObjectUnActive();
            return;
        }
        parent.SetGameObjectActive();
        UISprite[] sprites = parent.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].spriteName = spriteName;
        }
    }
}
