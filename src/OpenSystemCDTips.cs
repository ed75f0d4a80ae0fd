/*
 * When clicked, shows the cooldown tips panel for this type if its water cup reports Forbid, and
 * otherwise activates false_open.
 */
using UnityEngine;

public class OpenSystemCDTips : MonoBehaviour {

    public GameObject false_open;
    public int type;
    public SystemCDTipsUI tips;

    void OnClick()
    {
        TimeWaterCup wate = Client.SysCDGroup.GetWaterCup(type);
        if (wate != null && wate.Forbid)
        {
            tips.gameObject.SetActive(true);
            tips.SetData(type);
        }
        else
        {
            if (!false_open.active)
            {
                false_open.SetActive(true);
            }
        }
    }
}
