using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The controller of a scene's main UI panel. It keeps its mutex widgets one at a time: a widget
/// that registers closes each open one of no greater weight; a window under a SimpleUIController
/// counts as one of Normal weight while it is open. A get-hint line kept for a level that was loading
/// (ItemGetHintSheetLine) is acted on once the new level's controller starts. It answers
/// Client.DoUINodeShow and Client.DoOpenUI: the node of that name under the panel is shown or hidden,
/// and an opened one gets the caller's data through SetUIOpenData. Client.DoOpenVipUI shows the VipUI
/// node and Client.DoPayment the PayUI node; Client.DoOpenQuestionTextTips and Client.DoOpenQuestionTips put a
/// question box under the UI root, Client.DoShowItemGainHint the item gain hint (Prefab/UI/ItemGetHint).
/// </summary>
public class UIViewController : MonoBehaviour
{
    public static WDBSheetLine ItemGetHintSheetLine;

    private Dictionary<GameObject, MutexWeight> mMutexWidgets = new Dictionary<GameObject, MutexWeight>();

    void Awake()
    {
        Singleton<Client>.Instance.UINodeShow += OnUINodeShow;
        Singleton<Client>.Instance.OpenUI += OnOpenUI;
        Singleton<Client>.Instance.OpenVipUI += OnOpenVipUI;
        Singleton<Client>.Instance.Payment += OnPayment;
        Singleton<Client>.Instance.DoQuestionTextTips += OnQuestionTextTips;
        Singleton<Client>.Instance.OpenQuestionTips += OnOpenQuestionTips;
        Singleton<Client>.Instance.ShowItemGainHint += OnShowItemGainHint;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.UINodeShow -= OnUINodeShow;
        Singleton<Client>.Instance.OpenUI -= OnOpenUI;
        Singleton<Client>.Instance.OpenVipUI -= OnOpenVipUI;
        Singleton<Client>.Instance.Payment -= OnPayment;
        Singleton<Client>.Instance.DoQuestionTextTips -= OnQuestionTextTips;
        Singleton<Client>.Instance.OpenQuestionTips -= OnOpenQuestionTips;
        Singleton<Client>.Instance.ShowItemGainHint -= OnShowItemGainHint;
    }

    private void OnOpenVipUI()
    {
        OnUINodeShow("VipUI", true);
    }

    private void OnPayment()
    {
        OnUINodeShow("PayUI", true);
    }

    private void OnQuestionTextTips(int titleId, string content, int btnTextId, QuestionTips.OkCallBack okCallBack)
    {
        GameObject go = NGUITools.AddChildByPath("QuestionTips", UIRoot.mSelf.gameObject);
        go.GetComponent<QuestionTips>().SetQuestionTips(titleId, content, btnTextId, okCallBack);
    }

    private void OnOpenQuestionTips(int titleId, List<int> descIdList)
    {
        GameObject go = NGUITools.AddChildByPath("QuestionTips", UIRoot.mSelf.gameObject);
        go.GetComponent<QuestionTips>().SetQuestionTips(titleId, descIdList.ToArray());
    }

    private void OnShowItemGainHint(int itemId, int howMuchNeed, MessageBox.OnOK diamondGainCallBack)
    {
        GameObject go = NGUITools.AddChildByPath("ItemGetHint", UIRoot.mSelf.gameObject);
        go.GetComponent<ItemGetHintController>().SetCheckItem(itemId, howMuchNeed, diamondGainCallBack);
    }

    private GameObject OnUINodeShow(string nodeName, bool openFlag)
    {
        GameObject node = FindNode(nodeName);
        UIPrefabDummy dummy = node != null && openFlag ? node.GetComponent<UIPrefabDummy>() : null;
        if (dummy != null)
        {
            // A screen that closed itself (destroyed or hidden) under a node still shown comes again.
            dummy.Open<Transform>(null);
        }
        else if (node != null)
        {
            node.SetActive(openFlag);
        }
        return node;
    }

    private void OnOpenUI(object parms, string what)
    {
        GameObject node = OnUINodeShow(what, true);
        if (node != null)
        {
            node.BroadcastMessage("SetUIOpenData", parms, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The nearest node of that name under the panel, shown or not.
    /// </summary>
    private GameObject FindNode(string nodeName)
    {
        Queue<Transform> nodes = new Queue<Transform>();
        nodes.Enqueue(transform);
        while (nodes.Count > 0)
        {
            foreach (Transform child in nodes.Dequeue())
            {
                if (child.name == nodeName)
                {
                    return child.gameObject;
                }
                nodes.Enqueue(child);
            }
        }
        return null;
    }

    void Start()
    {
        if (ItemGetHintSheetLine != null)
        {
            WDBSheetLine line = ItemGetHintSheetLine;
            ItemGetHintSheetLine = null;
            ItemGetHintCell.DoItemGetHintAction(line);
        }
    }

    public void RegisterMutexWidget(GameObject widget, MutexWeight weight)
    {
        foreach (KeyValuePair<GameObject, MutexWeight> open in new List<KeyValuePair<GameObject, MutexWeight>>(mMutexWidgets))
        {
            if (open.Key != widget && open.Value <= weight)
            {
                mMutexWidgets.Remove(open.Key);
                GameObjectOperator.SetGameObjectUnActive(open.Key);
            }
        }
        mMutexWidgets[widget] = weight;
    }

    public void UnRegisterMutexWidget(GameObject widget)
    {
        mMutexWidgets.Remove(widget);
    }

    public void OnUIOpened(GameObject view)
    {
        RegisterMutexWidget(view, MutexWeight.Normal);
    }

    public void OnUIClosed(GameObject view)
    {
        UnRegisterMutexWidget(view);
    }
}
