/*
 * Copies its inspector flags into the static IsInGemUI and IsInOrangeUI. On every enable it loads
 * the right and left page prefabs and places them at fixed local positions, and OnDisable destroys
 * both, so each enable builds fresh pages.
 */
using UnityEngine;


public class EquipCombineUIController : MonoBehaviour
{
    public static bool IsInGemUI = false;
    public bool mIsInGemUI;
    public bool mIsInOrangeUI;
    public static bool IsInOrangeUI = false;

    GameObject RightPage = null;
    GameObject LeftPage = null;

    public string RightPagePrefabPath = "HeroEquipUI/EquipCombineRightPage";   //鍙充晶鍚堟垚椤甸潰璺緞
    public string LeftPagePrefabPath = "HeroEquipUI/EquipCombineLeftPage";   //宸︿晶鑳屽寘绌洪棿绫诲壇鏈€氱敤鏍峰紡锛堜復鏃讹級
    /// <summary>
    /// 鍙充晶鍚堟垚椤甸潰浣嶇疆
    /// </summary>
    public Vector3 RightPagePos = new Vector3(-7.28f, 10.56f, 0.0f);
    /// <summary>
    /// 宸︿晶鍙充晶鑳屽寘绌洪棿浣嶇疆
    /// </summary>
    public Vector3 LeftPagePos = new Vector3(-27f, 0.0f, 0.0f);

    void OnEnable()
    {
        // Statics let other code read the current mode without a reference; the last enabled
        // instance wins.
        IsInGemUI = mIsInGemUI ? true : false;
        IsInOrangeUI = mIsInOrangeUI ? true : false;

        // Paths go through UIPrefabDummy.GetUIPrefabPath before Resources.Load; the loaded asset
        // serves only as the template for the added child.
        GameObject rightPage = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(RightPagePrefabPath), typeof(GameObject));
        RightPage = NGUITools.AddChildNotLoseScale(gameObject, rightPage);
        RightPage.transform.localPosition = RightPagePos;

        GameObject leftPage = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(LeftPagePrefabPath), typeof(GameObject));
        LeftPage = NGUITools.AddChildNotLoseScale(gameObject, leftPage);
        LeftPage.transform.localPosition = LeftPagePos;
    }

    void OnDisable()
    {
        if (RightPage != null)
        {
            Destroy(RightPage);
        }
        if (LeftPage != null)
        {
            Destroy(LeftPage);
        }
    }
}
