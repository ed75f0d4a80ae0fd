using UnityEngine;

/// <summary>
/// A line of the limited market's purchase news.
/// </summary>
public class LimitMsgCellController : MonoBehaviour
{
    public UILabel MsgLabel;

    public void SetData(string text)
    {
        MsgLabel.text = text;
    }
}
