/*
 * One virtue cell. RefreshData sets its sprite, size, outline and coloured label from a St_Virtue,
 * and a click passes the current virtue to the handler from SetData.
 */
using UnityEngine;

public class WingVirtueCell : MonoBehaviour {
    public UISprite PicSprite;
    public UISprite OutSprite;
    public UILabel Lbl_lb;



    public delegate void OnVirtueClick(St_Virtue vi);
    OnVirtueClick VirtueClick;

    public St_Virtue CurVirtue
    {
        get { return mCurVirtue; }
    }
    St_Virtue mCurVirtue;
    public void SetData(St_Virtue vir, OnVirtueClick handle)
    {
        VirtueClick = handle;
        RefreshData(vir);
    }

    public void RefreshData(St_Virtue vir)
    {
        mCurVirtue = vir;
        PicSprite.spriteName = mCurVirtue.SpName;
        if (vir.Type == VirtueType.Evil)
        {
            // The sprite is sized through localScale: Evil is 96×78, every other type 60×60.
            PicSprite.transform.localScale = new Vector3(96, 78, 1);   
        }
        else
        {
            PicSprite.transform.localScale = new Vector3(60, 60, 1);    
        }
        // Turned off first, so only the Virtue type shows the outline, even when a cell is
        // refreshed with a different type.
        OutSprite.gameObject.SetActive(false);
        if (vir.Type == VirtueType.Virtue) {
            OutSprite.gameObject.SetActive(true);
        }

        // Evil names are always grey (686868). Other types use their own nameColor.
        Lbl_lb.text = string.Format("[{0:s}]{1:s}{2:s}", vir.Type == VirtueType.Evil ? "686868" : mCurVirtue.nameColor, mCurVirtue.ViName, "[-]");

    }

    void OnClick()
    {
        if (VirtueClick != null)
        {
            VirtueClick(mCurVirtue);
        }
    }
}
