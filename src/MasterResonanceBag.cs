/*
 * On start, stores each bag cell's index, from 0 up to the bag's maximum minus one, as its radio
 * button's user_data.
 */
using UnityEngine;

//命石槽
public class MasterResonanceBag : MonoBehaviour
{
    private UIBagBaseCollector mBag;


    void Start()
    {
        mBag = GetComponent<UIBagBaseCollector>();
        int maxNum = mBag.GetMaxBagNumber();
        for (int i = 0; i < maxNum; i++)
        {
            UIRadioButton cell = mBag.GetCellByIndex(i).GetComponent<UIRadioButton>();
            cell.user_data = i;
        }
    }
}
