using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Brings the item tooltip (Prefab/UI/ToolTips and its ToolTipsCtrl) in under this object when
/// Client.DoItemTooltips, DoShopItemTooltips, DoCustomItemToolTips or DoLoginAwardToolTips asks for one; a new one
/// takes the place of the one shown. Client.DoOpenTextTips brings the text tip (Prefab/UI/TextTips, TextTipsCtrl) beside
/// its object the same way.
/// </summary>
public class ToolTipsShow : MonoBehaviour
{
    private GameObject mTips;

    void Awake()
    {
        Singleton<Client>.Instance.ItemToolTips += OnItemToolTips;
        Singleton<Client>.Instance.ShopItemToolTips += OnShopItemToolTips;
        Singleton<Client>.Instance.CustomItemToolTips += OnCustomItemToolTips;
        Singleton<Client>.Instance.LoginAwardToolTips += OnLoginAwardToolTips;
        Singleton<Client>.Instance.OpenTextTips += OnOpenTextTips;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ItemToolTips -= OnItemToolTips;
        Singleton<Client>.Instance.ShopItemToolTips -= OnShopItemToolTips;
        Singleton<Client>.Instance.CustomItemToolTips -= OnCustomItemToolTips;
        Singleton<Client>.Instance.LoginAwardToolTips -= OnLoginAwardToolTips;
        Singleton<Client>.Instance.OpenTextTips -= OnOpenTextTips;
    }

    private T NewTips<T>(string prefab) where T : Component
    {
        if (mTips != null)
        {
            Destroy(mTips);
        }
        mTips = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(prefab), typeof(GameObject)) as GameObject);
        return mTips.GetComponent<T>();
    }

    private ToolTipsCtrl NewTips()
    {
        return NewTips<ToolTipsCtrl>("ToolTips");
    }

    void OnOpenTextTips(List<string> texts, List<TextTipButton> buttons, GameObject hook)
    {
        NewTips<TextTipsCtrl>("TextTips").SetTextTipsInfo(texts, buttons, hook);
    }

    void OnItemToolTips(CItemProto item, Vector3 position, float offset)
    {
        NewTips().OnItemToolTips(item, position, offset);
    }

    void OnShopItemToolTips(CItemProto item, Vector3 position, float offset)
    {
        NewTips().OnShopItemToolTips(item, position, offset);
    }

    void OnCustomItemToolTips(CItemProto item, Vector3 position, float offset, List<ToolTipButton> tipsBtnList)
    {
        NewTips().OnCustomItemToolTips(item, position, offset, tipsBtnList);
    }

    void OnLoginAwardToolTips(string content, Vector3 position, float offset)
    {
        NewTips().OnLoginAwardToolTips(content, position, offset);
    }
}
