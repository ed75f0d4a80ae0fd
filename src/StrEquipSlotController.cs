/*
 * Shows one equipment slot and stores its item in the radio button's user_data, which GetItem
 * returns.
 */
using UnityEngine;

public class StrEquipSlotController : MonoBehaviour {

    public UITexture icon;
    public UILabel equip_name;
    public UILabel equip_level;
    public UIRadioButton radio;

    public void SetItem(CItem item)
    {
        if (item != null)
        {
            // An item without Mutable leaves the previous visuals in place but is still stored
            // below.
            if (item.Mutable != null)
            {
                icon.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), icon, null);
                equip_name.color = item.GetQuatityColor();
                equip_name.text = item.GetName();
                equip_level.text = item.Mutable.GetStrLevelString();
            }
        }
        else
        {
            icon.material = TextureMgr.Instance.GetMaterial(ItemCellImageData.m_sClear, icon, null);
            equip_name.text = string.Empty;
            equip_level.text = string.Empty;
        }

        // Stored on every call, null included, so an empty slot reports no item.
        radio.user_data = item;
    }

    public CItem GetItem()
    {
        return radio.user_data as CItem;
    }
}
