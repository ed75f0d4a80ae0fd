/*
 * Click handler that refreshes the money display, then hides the blessing UI and shows the main
 * UI.
 */
using UnityEngine;

public class AngelBlessColse : MonoBehaviour
{
    public AngelBlessUI BlessUI;
    public AngelMainUI MainUI;
    void OnClick() 
    {
        // 刷新金钱
        MainUI.RefreshMoney();
        BlessUI.gameObject.SetActive(false);
        MainUI.gameObject.SetActive(true);
    }
}
