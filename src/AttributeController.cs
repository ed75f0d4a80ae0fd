/*
 * One slot in a ring attribute list. It holds data copied from a PBRingElem, plus values such as
 * MaxExp, XCost and Use that other code sets through properties. It shows the slot name with an
 * optional grade suffix and loads the ring icon. A click records this slot's one-based index and
 * icon path in MagicRingMgr, then broadcasts CloseAnimate under mAnimateGo.
 */
using net_protocol;
using UnityEngine;

public class AttributeController : MonoBehaviour
{
    public GameObject rootGo;
    public GameObject mAnimateGo;
    public UILabel attributeName;
    public UITexture ringTex;
    public UILabel attributeEffectAdd;
    /// <summary>
    /// Zero-based slot index. OnClick publishes it plus one.
    /// </summary>
    private int index;
    public int CurIndex
    {
        get { return index; }
        set { index = value;}
    }
    private string mAttributeName;
    public string AttributeName
    {
        get { return mAttributeName; }
        set { mAttributeName = value; }
    }
    private int id;
    private int level;
    private int curExp;
    private int maxExp;
    private int xCost;
    private int eliteNumUse;
    private int pos;
    /// <summary>
    /// Copies only id, level, cur_exp and pos. maxExp, xCost and eliteNumUse keep their previous
    /// values.
    /// </summary>
    public void InitiateSlotData(PBRingElem pbMsg)
    {
        id = pbMsg.id;
        level = pbMsg.level;
        curExp = pbMsg.cur_exp;
        pos = pbMsg.pos;
    }

    public void SetAttributeNameAndGradeDetail(int gradeLv)
    {
        // Grade 0 shows the bare name. Otherwise it appends text 47556 formatted with the grade.
        // That suffix goes through GetCorrespondByType using the currently selected ring index
        // from MagicRingMgr, not this slot's index.
        string str = gradeLv == 0 ? mAttributeName : mAttributeName + Client.MagicRingMgr.GetCorrespondByType(Client.MagicRingMgr.mCurSelectRingIndex, string.Format(CDataMgr.GetText(47556), gradeLv));
        attributeName.text =  str;
    }

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public int CurExp
    {
        get { return curExp; }
        set { curExp = value; }
    }

    public int MaxExp
    {
        get { return maxExp; }
        set { maxExp = value; }
    }

    public int XCost
    {
        get { return xCost; }
        set { xCost = value; }
    }

    public int Use
    {
        get { return eliteNumUse; }
        set { eliteNumUse = value; }
    }
    
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public void AddGradInfoAfterNameDetail(string str)
    {
        // Replaces the whole label with the stored name plus the suffix, so repeated calls do not
        // stack suffixes.
        attributeName.text = mAttributeName + str;
    }

    private string mCurIconPath;
    public void SetRingTexture(string path)
    {
        // The path is stored so OnClick can hand it to MagicRingMgr as the selected icon.
        mCurIconPath = path;
        TextureMgr.TextureResizeType resev = TextureMgr.TextureResizeType.ResizeBasedOnHeight;
        this.ringTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, ringTex, resev);
    }

    void ShowAttributeName()
    {
        attributeName.gameObject.SetActive(true);
    }

    void HideAttributeName()
    {
        // Sends ChangePage with DetailInfoPage to every component under rootGo. No
        // SendMessageOptions are passed, so Unity's default of requiring a receiver applies.
        rootGo.BroadcastMessage("ChangePage", ShowPageName.DetailInfoPage);
    }

    void OnClick()
    {
        // With no mAnimateGo assigned, a click changes no selection state.
        if (mAnimateGo != null)
        {
            // Stored one-based: the slot at index 0 becomes ring index 1.
            Client.MagicRingMgr.mCurSelectRingIndex = index + 1;
            Client.MagicRingMgr.mCurSelectRingPath = mCurIconPath;
            // DontRequireReceiver lets the broadcast pass silently when nothing under mAnimateGo
            // handles CloseAnimate.
            mAnimateGo.BroadcastMessage("CloseAnimate", SendMessageOptions.DontRequireReceiver);
        }
    }
}
