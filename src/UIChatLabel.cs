using UnityEngine;

/// <summary>
/// A chat line: its text in a label of its own (made under it when it has none), and the item the
/// line shows, which a click on the line opens.
/// </summary>
public class UIChatLabel : MonoBehaviour
{
    private UILabel mLabel;
    private int mFontSize = 20;
    private CItem mShowItem;

    public CItem ShowItem
    {
        get { return mShowItem; }
    }

    public int FontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; Label.FontSize = value; }
    }

    public string text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }

    private UILabel Label
    {
        get
        {
            if (mLabel == null)
            {
                mLabel = GetComponentInChildren<UILabel>();
                if (mLabel == null)
                {
                    mLabel = NGUITools.AddWidget<UILabel>(gameObject);
                    mLabel.pivot = UIWidget.Pivot.Left;
                    mLabel.FontSize = mFontSize;
                }
            }
            return mLabel;
        }
    }

    public void SetShowItem(string text, CItem item)
    {
        mShowItem = item;
        this.text = text;
    }
}
