/*
 * Reports this object's activation and deactivation to the assigned view controller, which must be
 * set, passing its own GameObject.
 */
using UnityEngine;


[AddComponentMenu("UI Custom/UIController")]
public class SimpleUIController : MonoBehaviour
{
    public UIViewController ui_core_controller;

    /// <summary>
    /// 当对象被激活时通知控制器打开
    /// </summary>
    private void OnEnable() 
    {
        ui_core_controller.OnUIOpened(this.gameObject);        
    }   

    /// <summary>
    /// 当对象不被激活时通知控制器关闭
    /// </summary>
    private void OnDisable()
    {
        ui_core_controller.OnUIClosed(this.gameObject);
    }
}
