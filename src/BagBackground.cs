/*
 * Shows or hides the background sprite. One overload also sets the sprite's local position and
 * scale before it is shown, and then refreshes its UVs once the transform has changed.
 */
using UnityEngine;
/// <summary>
/// 背包背景类，用来控制表格线
/// </summary>
public class BagBackground : MonoBehaviour {
    /// <summary>
    /// 背景贴图
    /// </summary>
    public UISprite m_BackSprite;

    public void  OpenBackGround()
    {
        GameObjectOperator.SetGameObjectActive(m_BackSprite);
    }

    public void  CloseBackGround()
    {
        GameObjectOperator.SetGameObjectUnActive(m_BackSprite);
    }

    /// <summary>
    /// 指定背景的坐标值
    /// </summary>
    /// <param name="localPos">局部坐标</param>
    /// <param name="scale">背景图大小</param>
    public void OpenBackGround(Vector3 localPos, Vector3 scale)
    {
        GameObjectOperator.SetGameObjectActive(m_BackSprite);
        m_BackSprite.transform.localPosition = localPos;
        m_BackSprite.transform.localScale = scale;

        // Called only after position and scale are assigned, so the refresh runs against the new
        // transform.
        m_BackSprite.UpdateUVs();
    }

}
