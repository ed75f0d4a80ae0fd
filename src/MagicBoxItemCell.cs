/// <summary>
/// Shows one item slot. SetData assigns the item through SetItemProto and writes the count into the
/// first child UILabel, leaving the label blank for zero or negative counts. Only the four-argument
/// overload stores a position and a click handler. OnClick passes that position to the handler
/// unless ToolTips returns false.
/// </summary>
public class MagicBoxItemCell : ItemCellData {

    public delegate void OnItemClickHandle(int pos);
    event OnItemClickHandle mHandle;

    private int mPos;
    public int Pos { get { return mPos; } set { mPos = value; } }

    public void SetData(int pos, CItem item, int count, OnItemClickHandle handle) {
        mPos = pos;
        mHandle = handle;
        SetItemProto(item);
        UILabel lable = this.gameObject.GetComponentInChildren<UILabel>();
        if (lable != null) {
            lable.text = count <= 0 ? string.Empty : count.ToString();
        }         
    }

    public void SetData(CItem item, int count) {
        SetItemProto(item);
        UILabel lable = this.gameObject.GetComponentInChildren<UILabel>();
        if (lable != null) {
            lable.text = count <= 0 ? string.Empty : count.ToString();
        } 
    }
    
    void OnClick() {
        if (!ToolTips())
            return;
        if (mHandle != null) {
            mHandle(mPos);
        }
    }

    void OnDestroy() {
        wk = null;
        m_Image = null;
    }
}
