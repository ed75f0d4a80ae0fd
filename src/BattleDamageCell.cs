/*
 * Shows one damage figure as text and as a slider fill of value over total (0 when total is 0),
 * with the label left-pivoted and shifted 30 units left.
 */
using UnityEngine;

public class BattleDamageCell : MonoBehaviour {
    public UILabel damageValue;

    public UISlider damageSlider;

    void Awake() {
        damageValue.pivot = UIWidget.Pivot.Left;
        damageValue.transform.localPosition -= new Vector3(30,0,0);
    }
    public void SetDamageValue(int value,int total) {
        damageValue.text = Helper.TransferNum(value);
        if (total == 0)
        {
            damageSlider.sliderValue = 0;
        }
        else
        {
            damageSlider.sliderValue = ((float)value) / ((float)total);
        }
    }
}
