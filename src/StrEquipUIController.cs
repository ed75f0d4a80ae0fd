/*
 * Builds the equipment strengthening screen. Each enable or OnSpriteUpdate clears the page
 * controller and the turn buttons, adds one page for the equip inventory, and turns to that page
 * at once. The page's turn button is labelled with the role's name.
 */
using UnityEngine;

public class StrEquipUIController : MonoBehaviour
{
    public UIPageController pageControl;
    public GameObject strPagePrefeb;
    public GameObject turnPrefeb;
    public Transform turnRoot;
    public int pageSize;
    public float turnButtonSpace;

    GameObject roleChoosed;
    public AudioClip item_data_changed;
    public UILabel mFariyTips;

    void LoadPage()
    {
        roleChoosed = null;
        pageControl.OnReset();
        NGUITools.RemoveChild(turnRoot);
        NGUITools.RemoveChild(pageControl.transform);

        AddRoleStrEquipPage();
        pageControl.SimulatorOnClickTurnPageImmediately(0);
    }

    public void OnEnable()
    {
        LoadPage();
    }

    void OnDisable()
    {
    }

    void AddRoleStrEquipPage()
    {
        GameObject newPage;
        // Outputs the new page and its turn button, which SetRoleName labels.
        UIAddPage.AddOnePage2(pageControl, strPagePrefeb, turnPrefeb, turnRoot, pageSize, turnButtonSpace, out newPage, out roleChoosed);
        newPage.GetComponent<StrEquipPageMain>().SetData((int)EInventoryIndicies.EII_Equip);      
        newPage.GetComponent<StrEquipPageMain>().SetAudioData(item_data_changed);
        SetRoleName();
    }

    void SetRoleName()
    {
        if (Client.ClientRole != null && roleChoosed != null)
        {
            UILabel lable = roleChoosed.GetComponent<UIRadioLableButton>().lable;
            // Wraps the role name with the label font's wrapping at the label's font size.
            lable.text = lable.font.WrapText(Client.ClientRole.name, 5f, false, true, lable.FontSize);
        }
    }

    void OnSpriteUpdate()
    {
        LoadPage();
    }
}
