/*
 * Shows a remaining-count line for one side of a gang battle, choosing the enemy or own-side text
 * template and filling it with the counts.
 */
using System;

using UnityEngine;

public class GangLeave : MonoBehaviour
{
    public UILabel lbl_num;

    public void SetText(bool enemy, int totalnum, int leftnum)
    {
        string sz_txt = null;

        if (enemy)
        {
            sz_txt = CDataMgr.GetText(EClientText.E_CT_10201);
        }
        else
        {
            sz_txt = CDataMgr.GetText(EClientText.E_CT_10202);
        }

        // The template takes leftnum as {0} and totalnum as {1}, so 3 left of 10 fills them as 3
        // and 10.
        sz_txt = String.Format(sz_txt, leftnum, totalnum);

        lbl_num.text = sz_txt;
    }
}
