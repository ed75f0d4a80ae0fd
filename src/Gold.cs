/*
 * Shows an amount of money in a label and switches to units of ten thousand once the amount
 * reaches the threshold. Setting Money refreshes the label.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
    private const long MONEY = 100000L;
    private const long TENTHOUSAND = 10000L;

    private long mMoney = 500L;
    public UILabel Lbl_Gold;
    public long m_UpperLimitToCut = 0L;
    public bool IsInitText = true;


    public long Money
    {
        get { return mMoney; }
        set
        {
            mMoney = value;
            SetText();
        }
    }
    void Awake()
    {
        // The threshold is reset to 100000 here, so any value set before Awake is replaced.
        m_UpperLimitToCut = MONEY;
        if (IsInitText)
        {
            SetText();
        }
    }

    void SetText()
    {
        // An amount at or above the threshold is divided by 10000 and the remainder dropped; for
        // example, 256789 becomes 25, placed into text 5208.
        if (mMoney >= m_UpperLimitToCut)
        {
            long m = mMoney / TENTHOUSAND;
            Lbl_Gold.text = string.Format(Client.GetText(5208), m);
        }
        else
        {
            Lbl_Gold.text = mMoney.ToString();
        }
    }
}
