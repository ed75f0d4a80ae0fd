/*
 * Shows a coin amount, refreshing the label on wake and on each Money set.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    private const long MONEY= 100000L;

    public UILabel Lbl_Coin;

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
        if (mMoney >= MONEY)
        {
            // Integer division drops the remainder: 123456 becomes 12, which is passed into the
            // format of text 5208.
            long tenThousands = mMoney / 10000L;
            Lbl_Coin.text = string.Format(Client.GetText(5208), tenThousands); 
        }
        else {
            Lbl_Coin.text = mMoney.ToString();
        }
    }
}
