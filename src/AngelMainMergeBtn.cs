/*
 * On click, clears the main UI's effects, shows the merge panel and hides the main UI.
 */
using UnityEngine;

public class AngelMainMergeBtn : MonoBehaviour
{
    public AngelMainUI MainUI;
    public GameObject MergeUI;

    private void OnClick()
    {
        MainUI.DestroyEffects();
        MergeUI.SetActive(true);
        MainUI.gameObject.SetActive(false);
    }
    
    void Start()
    {
    }
}
