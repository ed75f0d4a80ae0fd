/*
 * Shows current/total as integers in this object's UILabel, wrapped in NGUI colour markup.
 */
using UnityEngine;

public class BagCountInfo : MonoBehaviour {

    public static readonly string DataFormat = "[FFF8E3]{0:d}/{1:d}[-]";
    public void SetData(int current, int total)
    {
        UILabel label = this.gameObject.GetComponent<UILabel>();
        label.text = string.Format(DataFormat, current, total);
    }
}
