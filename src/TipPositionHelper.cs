/*
 * Computes a local position that places a tooltip beside a given world point and keeps it on
 * screen. GetRightLocalPostion puts the tip on the side of the point facing the parent's origin.
 * It then asks CalculateOffsetScreenToLocal how far the tip's outer edge has crossed the screen
 * border and adds that shift back.
 */
using UnityEngine;

/// <summary>
/// 得到toolTips提示語的位置
/// </summary>
public class TipPositionHelper
{
    public static readonly int XFix = 3;
    public static readonly int YFix = 9;

    /// <summary>
    /// 实际效果是根据框放在mouse右方向
    /// </summary>
    public static Vector3 GetRightLocalPostion(GameObject tipObj, Vector3 basePosition,float offset = 0)
    {

        Vector2 v2Screen = new Vector2(Screen.width, Screen.height);
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(tipObj.transform);
        Vector3 boundSize = bound.size;
        
        // Moving the tip to basePosition and reading localPosition turns the world point into
        // parent space. The tip object itself is moved as a side effect.
        tipObj.transform.position = basePosition;
        Vector3 pos = tipObj.transform.localPosition;
        Vector3 resultPos = new Vector3(pos.x, pos.y,-100);
        
        float x = 0;
        float y = 0;
        float z = resultPos.z;
        float xAddSpace = 0;

        // The tip is narrower than Screen.width here, otherwise x stays 0. Example: resultPos.x
        // 200, width 100, offset 10 gives x 140 and an outer edge at 90.
        if (boundSize.x < v2Screen.x)
        {
            if (resultPos.x > 0)
            {
                x = resultPos.x - (boundSize.x / 2 + offset);
                float widgetPosX = x - boundSize.x * 0.5f;
                Vector3 cal = CalculateOffsetScreenToLocal(new Vector3(widgetPosX, 0, 0), tipObj.transform.parent);

                // A nonzero shift means the tip hit the side of the screen, and the y step below
                // reacts to that.
                bool isCorrect = cal.x != 0;

                if (isCorrect)
                {
                    xAddSpace = offset;
                }
                x += cal.x;
            }
            else
            {
                x = resultPos.x + (boundSize.x / 2 + offset);
                float widgetPosX = x + boundSize.x * 0.5f;
                Vector3 cal = CalculateOffsetScreenToLocal(new Vector3(widgetPosX, 0, 0), tipObj.transform.parent);

                bool isCorrect = cal.x != 0;

                if (isCorrect)
                {
                    xAddSpace = offset;
                }
                x += cal.x;
            }
        }

        if (boundSize.y < v2Screen.y)
        {
            if (resultPos.y > 0)
            {
                y = resultPos.y + offset + YFix - (boundSize.y / 2);
                // After a horizontal clamp, y drops by 2*offset+YFix. With offset 10 it goes from
                // r+19-h/2 to r-10-h/2, so the tip moves to the other side of the point
                // vertically.
                if (xAddSpace != 0f)
                {
                    y = y - xAddSpace * 2 - YFix;
                }

                float widgetPosY = y - boundSize.y * 0.5f;
                Vector3 cal = CalculateOffsetScreenToLocal(new Vector3(0, widgetPosY, 0), tipObj.transform.parent);

                y += cal.y;
            }
            else
            {
                y = resultPos.y - YFix + (boundSize.y / 2) - offset;
                if (xAddSpace != 0f)//如果x有修正 y邊為也要相應修正
                {
                    y = y + xAddSpace * 2 + YFix;
                }

                float widgetPosY = y + boundSize.y * 0.5f;
                Vector3 cal = CalculateOffsetScreenToLocal(new Vector3(0, widgetPosY, 0), tipObj.transform.parent);

                y += cal.y;
            }
        }

        // z is the -100 set on resultPos.
        Vector3 screenNearPosi = new Vector3(x, y, z);
        return screenNearPosi;
    }

    /// <summary>
    /// Maps a parent-local point to screen pixels and returns, per axis, the parent-local shift
    /// that brings it back to the nearest screen edge. An axis already on screen gets 0.
    /// </summary>
    private static Vector2 CalculateOffsetScreenToLocal(Vector3 localPos, Transform parentTran)
    {
        Vector2 v2Screen = new Vector2(Screen.width, Screen.height);
        Vector3 wordPos = parentTran.TransformPoint(localPos);
        Vector3 screenPos = UIRoot.mSelf.mCamera.WorldToScreenPoint(wordPos);

        float x = 0;
        float y = 0;
        Vector3 calPos = Vector3.zero;
        // Left of the screen: screen x 0 is converted back through the camera and parent, and the
        // difference becomes the shift.
        if (screenPos.x < 0)
        {
            calPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(calPos);
            calPos = parentTran.InverseTransformPoint(calPos);
            x = calPos.x - localPos.x;
        }
        else if (screenPos.x > v2Screen.x)
        {
            calPos = new Vector3(v2Screen.x, 0, 0);
            calPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(calPos);
            calPos = parentTran.InverseTransformPoint(calPos);
            x = calPos.x - localPos.x;
        }

        // The y check repeats this pattern, and the top branch converts screen y Screen.height
        // back to parent space.
        if (screenPos.y < 0)
        {
            calPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(calPos);
            calPos = parentTran.InverseTransformPoint(calPos);
            y = calPos.y - localPos.y;
        }
        else if (screenPos.y > v2Screen.y)
        {
            calPos = new Vector3(0, v2Screen.y, 0);
            calPos = UIRoot.mSelf.mCamera.ScreenToWorldPoint(calPos);
            calPos = parentTran.InverseTransformPoint(calPos);
            y = calPos.y - localPos.y;
        }

        return new Vector2(x, y);
    }
}
