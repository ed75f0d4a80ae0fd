/*
 * Shows the remaining time of one cooldown group and places its panel by group type. On OnUnfreeze
 * it sends an unfreeze request for that group. When the time runs out, it sends Hide to its own
 * object.
 */
using System;
using UnityEngine;

public class SystemCDTipsUI : MonoBehaviour {

    public Vector3[] cdPostions;
    public GameObject move_object;

    TimeWaterCup cdData;

    /// <summary>
    /// Set to -1 when SetData finds no cup, which turns OnUnfreeze into a no-op.
    /// </summary>
    int group_type = -1;
    public UILabel time_text;

    public void SetData(int type)
    {
        cdData = Client.SysCDGroup.GetWaterCup(type);
        if (cdData == null)
        {
            group_type = -1;
            return;
        }

        group_type = type;
        // The group type indexes cdPostions directly.
        move_object.transform.localPosition = cdPostions[type];
    }

    void Close()
    {
        gameObject.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
    }

    void OnUnfreeze()
    {
        if (group_type != -1)
        {
            CClientSendMessage.SendUnfreezeSysCD(group_type);
        }
    }

    void Update()
    {
        if (cdData != null)
        {
            if (cdData.NowML > 0)
            {
                int minite = (int)Math.Ceiling(cdData.NowML);
                time_text.text = string.Format(CDataMgr.GetText(EClientText.E_CT_301), minite / 60, minite % 60);
            }
            else
            {
                Close();
            }
        }
    }
}
