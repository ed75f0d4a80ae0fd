/*
 * Switches the angel screen from the main view to the bless view, either on click or on Start when
 * AngelMgr holds a pending request to open a bag page.
 */
using UnityEngine;

public class AngelMainBlessBtn : MonoBehaviour
{
    public AngelMainUI MainUI;
    public GameObject BlessUI;

    public GameObject BlessLeftObj;

    public GameObject FusionAllBtn;
    public GameObject LockBtn;
    public GameObject RefreshBtn;

    public GameObject FussionLeftObj;

    void OnClick()
    {
        if (Client.AngelMgr != null)
        {
            Client.AngelMgr.AngelType = AngelType.BlessEnum;
        }
        else
        {
            Debug.Log("AngelMgr == null");
        }

        // The mode is set before the views swap; only the bless left panel is shown, and the
        // fusion left panel is hidden.
        MainUI.DestroyEffects();
        BlessUI.SetActive(true);
        MainUI.gameObject.SetActive(false);

        BlessLeftObj.SetActive(true);
        FusionAllBtn.SetActive(true);
        FussionLeftObj.SetActive(false);

        RefreshBtn.SetActive(true);
        LockBtn.SetActive(true);
        // The lock and refresh buttons are placed at fixed x positions, -248 and -104, keeping
        // their y and z.
        LockBtn.transform.localPosition = new Vector3(-248, LockBtn.transform.localPosition.y, LockBtn.transform.localPosition.z);
        RefreshBtn.transform.localPosition = new Vector3(-104, RefreshBtn.transform.localPosition.y, RefreshBtn.transform.localPosition.z);
    }

    void Start()
    {
        // Each open flag is cleared once it is used. If several are set, all three blocks run in
        // order, so page 3 wins over page 1, which wins over page 2.
        if (Client.AngelMgr.IsOpenGodBag)
        {
            Client.AngelMgr.IsOpenGodBag = false;
            MainUI.DestroyEffects();
            BlessUI.SetActive(true);
            MainUI.gameObject.SetActive(false);
            BlessUI.GetComponent<AngelBlessUI>().TurnPage(2);
        }

        if (Client.AngelMgr.OpenMercenary)
        {
            Client.AngelMgr.OpenMercenary = false;
            MainUI.DestroyEffects();
            BlessUI.SetActive(true);
            MainUI.gameObject.SetActive(false);
            BlessUI.GetComponent<AngelBlessUI>().TurnPage(1);
        }

        if (Client.AngelMgr.IsOpenFairyBag)
        {
            Client.AngelMgr.IsOpenFairyBag = false;
            MainUI.DestroyEffects();
            BlessUI.SetActive(true);
            MainUI.gameObject.SetActive(false);
            BlessUI.GetComponent<AngelBlessUI>().TurnPage(3);
        }
    }
}
