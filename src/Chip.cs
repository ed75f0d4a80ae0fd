/*
 * Shows a chip amount as its plain number, refreshing the label once on wake and again whenever
 * Money is set.
 */
using UnityEngine;

public class Chip : MonoBehaviour {
    private const long MONEY = 100000L;

    public UILabel Lbl_Chip;

    private long mMoney;

    public long Money
    {
        get
        {
            return mMoney;
        }
        set
        {
            mMoney = value;
            SetText();
        }
    }
    void Awake()
    {
        SetText();
    } 

    private void SetText()
    {
        Lbl_Chip.text = mMoney.ToString();
    }
}
