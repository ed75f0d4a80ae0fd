using UnityEngine;
using System.Collections;

/// <summary>
/// The set (resonance) effect button of the god power page: a click shows what the sets the god
/// powers of the shown group make give (their GodResonate rows).
/// </summary>
public class GodResonateBtn : MonoBehaviour
{
    void OnClick()
    {
        ArrayList list = Client.AngelMgr.GetGodPowerList();
        if (list == null)
        {
            return;
        }
        int group = Client.AngelMgr.GetGroup();
        foreach (GodPowerEquip equip in list)
        {
            if (equip.Group == group && equip.ResonateIds.Count > 0)
            {
                string text = string.Empty;
                foreach (int id in equip.ResonateIds)
                {
                    text += CDataMgr.GodResonate.GetData<string>(id, WDB_GodResonate.Dec) + "\n";
                }
                Client.DoTishiCentre(0, text.TrimEnd('\n'), 1);
                return;
            }
        }
    }
}
