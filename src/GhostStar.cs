/*
 * Shows a star rating by first switching off every sprite in Stars, then switching on the first
 * starNum of them, and re-centring them through StarParent when IsCenterStar is set.
 */
using UnityEngine;

public class GhostStar : MonoBehaviour {

    public CenterMultiWidget StarParent;
    public UISlicedSprite[] Stars;
    public bool IsCenterStar = true;


    /// <summary>
    /// 设置星级
    /// </summary>
    /// <param name="starNum">星级</param>
    public void SetStar(int starNum)
    {
        ClearStars();
        for (int i = 0; i < starNum; i++)
        {
            // Counts above the array length are capped, and zero or negative counts show no stars.
            if (Stars.Length > i)
            {
                GameObjectOperator.SetGameObjectActive(Stars[i]);
            }
        }
        if (IsCenterStar)
        {
            StarParent.RePos();
        }
    }
    /// <summary>
    /// 清除现有星级
    /// </summary>
    public void ClearStars()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            GameObjectOperator.SetGameObjectUnActive(Stars[i]);
        }
    }
}
