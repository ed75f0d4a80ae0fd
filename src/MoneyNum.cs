/*
 * Holds an elapsed-time value and two bitmap text renderers, with no behaviour.
 */
using UnityEngine;
using EasyMotion2D;

public class MoneyNum : MonoBehaviour {
    public float fCurrentTime = 0;
    public BitmapFontTextRenderer Num;
    public BitmapFontTextRenderer Img;
}
