/*
 * A selectable row in the possess list that holds an id and shows content, a name and a remaining
 * count. The owner passes a click callback through InitCellData. Each soul-possess result event
 * lowers by one the count on the row whose selection marker is active.
 */
using UnityEngine;


public class GhostAccretaUICell : MonoBehaviour
{
    public UILabel Lbl_Content;
    public UILabel Lbl_Name;
    public UILabel Lbl_Num;
    public GameObject SelectItem;

    public int ItemIndex;

    int mCurId;
    public int CurId
    {
        get { return mCurId; }
        set { mCurId = value; }
    }

    OnCellClickHandle mClickHandle;

    void Awake()
    {
        Singleton<Client>.Instance.GhostAccretaAward += OnGhostAccretaAward;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GhostAccretaAward -= OnGhostAccretaAward;
    }

    void OnGhostAccretaAward(net_protocol.S2CSoulPossess data)
    {
        if (data == null)
        {
            return;
        }

        if (SelectItem.active)
        {
            // Parses the label text as an int, so Lbl_Num must hold digits when the event arrives.
            Lbl_Num.text = (int.Parse(Lbl_Num.text) - 1).ToString();
        }
    }

    public void InitCellData(int index,int id,string content, string name, string num, OnCellClickHandle handle)
    {
        ItemIndex = index;
        mCurId = id;
        Lbl_Content.text = content;
        Lbl_Name.text = name;
        Lbl_Num.text = num;
        // Rows with an index above 1 start unselected; row 1 keeps the prefab's marker state and
        // acts as the default selection.
        if (ItemIndex > 1)
        {
            SelectItem.SetActive(false);
        }
        mClickHandle = handle;
    }

    void OnClick()
    {
        if (mClickHandle != null)
            mClickHandle(ItemIndex, mCurId);
    }

    public delegate void OnCellClickHandle(int itemid, int accId);
}
