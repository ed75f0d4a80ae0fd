/*
 * Routes clicks on a game object to a parameterless OnClick callback held by its DelegateButton
 * component. That component is added on first use and reused afterwards. Removing the callback
 * sets it to null but leaves the component attached, and both methods ignore a null object.
 */
using UnityEngine;

public class Button {
    /// <summary>
    /// 设置按钮点击事件
    /// </summary>
    /// <param name="button">按钮Obj</param>
    /// <param name="clickFun">点击事件方法</param>
    public static void SetDelegateToButton(GameObject button, OnClick clickFun)
    {
        if (button == null)
        {
            return;
        }
        DelegateButton delBtn = button.GetComponent<DelegateButton>();
        if (delBtn == null)
        {
            delBtn = button.AddComponent<DelegateButton>();
        }
        delBtn.click = clickFun;
    }
    /// <summary>
    /// 清空事件
    /// </summary>
    public static void RemoveDelegateToButton(GameObject button)
    {
        if (button == null)
        {
            return;
        }
        DelegateButton delBtn = button.GetComponent<DelegateButton>();
        if (delBtn != null)
        {
            delBtn.click = null;
        }
    }

    public delegate void OnClick();
}
