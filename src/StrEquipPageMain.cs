/*
 * Clears the result panel, then loads the given bag into the list, and passes the item-change
 * sound to the result panel.
 */
using UnityEngine;

public class StrEquipPageMain : MonoBehaviour {

    public StrEquipListController list;
    public StrEquipResultController result;

    public void SetData(int bag)
    {
        result.Clear();
        list.OnChoosedBag(bag);
    }

    public void SetAudioData(AudioClip clip)
    {
        result.item_data_changed = clip;
    }
}
