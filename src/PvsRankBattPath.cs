/*
 * Shows a path sprite that SetData resets to gray and scales; SetActive switches it between green
 * and gray.
 */
using UnityEngine;

public class PvsRankBattPath : MonoBehaviour
{
    public UISlicedSprite PathSpr;
    public bool bVertical;

    public void SetData(bool bVer, Vector3 scal)
    {
        bVertical = bVer;
        PathSpr.spriteName = "fire_line_gray";
        // Scale goes on the sprite's own transform, not on this object's.
        this.PathSpr.transform.localScale = scal;
    }

    public void SetActive(bool bEnable)
    {
        if (bEnable)
            PathSpr.spriteName = "fire_line_green";
        else
            PathSpr.spriteName = "fire_line_gray";
    }
}
