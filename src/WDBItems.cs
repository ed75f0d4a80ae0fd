/*
 * Two HUD widgets for a player. PlayerName shows a coloured name label and, given a board id found
 * in CDataMgr.Board, builds a border around it from forward, middle, optional second middle and
 * end sprites sized to the text. Init sets the text before the border, so the border is measured
 * against the new text. PlayerRank fills a rank label from a numeric text id and sets depths for
 * the label and both wing sprites.
 */
using UnityEngine;

public class PlayerName : MonoBehaviour
{
    private const int MinNameWidth = 100;

       
    public UILabel Name;

    public UISprite BorderForward;

    public UISprite BorderMiddle;

    public UISprite BorderMiddle2;

    public UISprite BorderEnd;

    [HideInInspector]
    public int UpHeight;

    [HideInInspector]
    public int DownHeight;

    /// <summary>
    /// Id of the last board applied, with -1 for none; passing the same id again skips the rebuild.
    /// </summary>
    private int mOldBoardId = -1;

    void Awake()
    {
        //Label组件
        Name.depth = DepthOperator.GetRightDepth();
        BorderForward.depth = DepthOperator.GetRightDepth();
        BorderEnd.depth = DepthOperator.GetRightDepth();
        BorderMiddle2.depth = DepthOperator.GetRightDepth();
        BorderMiddle.depth = DepthOperator.GetRightDepth();
    }

	public void Init(string name, Color nameColor, int boardId = -1, bool isGet = true)
    {
        SetName(name, nameColor);
        SetBorder(boardId, isGet);
    }

    /// <summary>
    /// 名称初始化
    /// </summary>
    private void SetName(string name, Color nameColor)
    {
        Name.text = name;
        Name.color = nameColor;
    }

    /// <summary>
    /// 边框初始化
    /// </summary>
    private void SetBorder(int id, bool isGet)
    {
        // Board id -1, or the id already shown, leaves the sprites as they are. mOldBoardId
        // changes only when the sheet line exists, so an id that is not found is looked up again
        // on the next call.
        if (id != mOldBoardId && id != -1)
        {

            WDBSheetLine pBoard = CDataMgr.Board.GetData(id);
            if (pBoard != null)
            {
                mOldBoardId = id;
                SetVisibility(true);
                BoardLine line = new BoardLine(pBoard);

                UpHeight = line.UpHeight;
                DownHeight = line.DownHeight;

                BorderForward.spriteName = line.Sprite_forward;

                BorderEnd.spriteName = line.Sprite_end;

                BorderMiddle.spriteName = line.Sprite_midlle;

                if (string.IsNullOrEmpty(line.Sprite_midlle2))
                {
                    BorderMiddle2.gameObject.SetActive(false);
                }
                else
                {
                    BorderMiddle2.gameObject.SetActive(true);
                    BorderMiddle2.spriteName = line.Sprite_midlle2;
                    BorderMiddle2.transform.localScale = BorderMiddle2.GetSpriteSize();
                    BorderMiddle2.transform.localPosition = line.RelativePos_3;
                }

                // Example: relativeSize.x 3.2 times FontSize 20 gives 64, which is below
                // MinNameWidth, so width is 100; with ExtraWidth 10 the middle sprite spans 120.
                float textWidth = Name.relativeSize.x * Name.FontSize;
                float width = textWidth > MinNameWidth ? textWidth : MinNameWidth;

                float totalWidth = width + 2 * line.ExtraWidth;

                BorderMiddle.transform.localScale = new Vector3(totalWidth, BorderMiddle.GetSpriteSize().y, 1f);

                // The forward and end pieces are placed at minus and plus width/2, the label's
                // edges, then shifted by the sheet offsets; with width 100 the forward piece sits
                // at -50 + RelativePos.x.
                BorderForward.transform.localPosition = new Vector3(-width / 2 + line.RelativePos.x, line.RelativePos.y);
                BorderForward.transform.eulerAngles = line.Rotation;
                BorderForward.transform.localScale = BorderForward.GetSpriteSize();

                BorderEnd.transform.localPosition = new Vector3(width / 2 + line.RelativePos_2.x, line.RelativePos_2.y);
                BorderEnd.transform.eulerAngles = line.Rotation_2;
                BorderEnd.transform.localScale = BorderEnd.GetSpriteSize();
            }
        }

        // Graying runs even when no rebuild happened, so it tints whatever border was built last.
        if (!isGet)
        {
            BorderForward.color = Color.gray;
            BorderMiddle.color = Color.gray;
            BorderEnd.color = Color.gray;
            BorderMiddle2.color = Color.gray;
        }
    }

    private void SetVisibility(bool visiable)
    {
        BorderForward.gameObject.SetActive(visiable);
        BorderMiddle.gameObject.SetActive(visiable);
        BorderEnd.gameObject.SetActive(visiable);
    }
}

public class PlayerRank : MonoBehaviour
{
    public UISprite m_WingLeft;

    public UISprite m_WingRight;

    public UILabel m_RankName;

    public void SetRankName(string rankName, string wingName)
    {
        // rankName must be a numeric text id because it is parsed with int.Parse and looked up
        // through CDataMgr.GetText; otherwise the label is left unchanged.
        if (string.IsNullOrEmpty(rankName) || !Helper.isNumerais(rankName) || string.IsNullOrEmpty(wingName))
        {
            return;
        }

        m_RankName.text = CDataMgr.GetText(int.Parse(rankName));
        m_RankName.depth = DepthOperator.GetRightDepth();
        m_WingLeft.depth = DepthOperator.GetRightDepth();
        m_WingRight.depth = DepthOperator.GetRightDepth();
    }
}
