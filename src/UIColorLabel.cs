using UnityEngine;

/// <summary>
/// A label whose letters run from TopColor through MiddleColor to BottomColor.
/// </summary>
public class UIColorLabel : UILabel
{
    [SerializeField] Color mMiddleColor = Color.white;

    public Color MiddleColor
    {
        get { return mMiddleColor; }
        set { if (mMiddleColor != value) { mMiddleColor = value; MarkAsChanged(); } }
    }
}
