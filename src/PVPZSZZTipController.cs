using UnityEngine;

/// <summary>
/// The rule tip of the ZSZZ PvP match: its buttons (OK, close) tell the caller which was pressed
/// (0, 1); DestroyAll removes the tip.
/// </summary>
public class PVPZSZZTipController : MonoBehaviour
{
    public delegate void OnTipButton(int type);

    private OnTipButton mOnButton;

    public void DisPlay(OnTipButton onButton)
    {
        mOnButton = onButton;
        gameObject.SetActive(true);
    }

    public void DestroyAll()
    {
        Destroy(gameObject);
    }

    void OnOK()
    {
        Press(0);
    }

    void OnClose()
    {
        Press(1);
    }

    private void Press(int type)
    {
        if (mOnButton != null)
        {
            mOnButton(type);
        }
    }
}
