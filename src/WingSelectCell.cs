/*
 * One row of the wing-selection list. It shows the wing name inside an NGUI colour tag plus a
 * flag, and on click passes its stored id to the handler from SetData.
 */
using UnityEngine;

public class WingSelectCell : MonoBehaviour {

    public UILabel Lbl_Wing;
    public GameObject ShowFalg;

    public delegate void OnClickHandle(int idx);

    event OnClickHandle mHandle;

    int mWingId;
    public int WingId
    {
        get { return mWingId; }
    }

    string mName;

    public void SetData(int wingid, string name, string color, bool bShowFlag, OnClickHandle handle)
    {
        mWingId = wingid;
        mName = name;

        Lbl_Wing.text = string.Format("[{0:s}]{1:s}{2:s}", color, mName, "[-]");
        ShowFalg.SetActive(bShowFlag);
        // Assigned with =, so each SetData replaces any earlier handler.
        mHandle = handle;
    }

    public void RefreshData(bool bshow,string color) {
        Lbl_Wing.text = string.Format("[{0:s}]{1:s}{2:s}", color , mName, "[-]");
        ShowFalg.SetActive(bshow);
    }

    void OnClick()
    {
        if (mHandle != null)
        {
            // Passes whatever id SetData received, including non-positive ones, and leaves
            // filtering to the handler.
            mHandle(mWingId);
        }
    }
}
