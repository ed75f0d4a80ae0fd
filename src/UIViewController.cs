using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The controller of a scene's main UI panel. It keeps its mutex widgets one at a time: a widget
/// that registers closes each open one of no greater weight; a window under a SimpleUIController
/// counts as one of Normal weight while it is open. A get-hint line kept for a level that was loading
/// (ItemGetHintSheetLine) is acted on once the new level's controller starts.
/// </summary>
public class UIViewController : MonoBehaviour
{
    public static WDBSheetLine ItemGetHintSheetLine;

    private Dictionary<GameObject, MutexWeight> mMutexWidgets = new Dictionary<GameObject, MutexWeight>();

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
