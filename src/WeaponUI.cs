/*
 * Represents one entry in the weapon list, showing the weapon's name when it is open and its
 * description otherwise. Clicking an open weapon hides the weapon view, makes it the current
 * weapon and opens the weapon bag screen.
 */
using UnityEngine;

public class WeaponUI : MonoBehaviour
{
    public UILabel m_nameLabel;
    private int weaponID;
    private bool isOpen = false;

    public void SetData(int wid, bool open)
    {
        weaponID = wid;
        if (open)
        {
            m_nameLabel.text = CDataMgr.GodWeapon.GetData<string>(weaponID, WDB_GodWeapon.Name);
        }
        else
        {
            m_nameLabel.text = CDataMgr.GodWeapon.GetData<string>(weaponID, WDB_GodWeapon.Desc);
        }
        this.isOpen = open;
    }
    private void OnClick()
    {
        // Closed weapons and ids of zero or less ignore clicks.
        if (weaponID > 0&&isOpen)
        {
            WeaponController.Instance().Visiable = false;
            Client.GodWeaponMgr.CurWeaponID = weaponID;
            Client.DoUINodeShow("WeaponBagUI", true);
        }
    }
}
