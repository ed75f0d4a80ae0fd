/*
 * Shows the gang donation list: enabling the panel hides every row, subscribes to the list-refresh
 * event and requests the list from the server; when it arrives, rows are filled in list order with
 * a 1-based rank.
 */
using net_protocol;
using UnityEngine;

public class GangContriInfosGetControllerr : MonoBehaviour {
    public GangGroupmainUIController GoupMainUI;

    public GangContributeInfoController[] infos;

    void OnEnable() {
        Client.Instance.GangRefreshDonateList += SetConInfos;
        foreach (GangContributeInfoController info in infos) {
            Helper.SetGameObjVisible(info.gameObject, false);
        }
        CClientSendMessage.SendGangDonateList(GangSenceController.mSelf.GangMgr);
    }

    void OnDisable() {
        Client.Instance.GangRefreshDonateList -= SetConInfos;
    }

    void SetConInfos() {
        foreach (GangContributeInfoController info in infos) {
            Helper.SetGameObjVisible(info.gameObject, false);
        }
        int i = 0;
        foreach (S2CDonateData data in GangSenceController.mSelf.GangMgr.DonateList.data) {
            Helper.SetGameObjVisible(infos[i].gameObject, true);
            infos[i].SetData(data.add_exp, data.role_name, i + 1);
            i++;
            // Filling stops at the last row, so entries beyond the row count are not shown.
            if (i == infos.Length) {
                break;
            }
        }
    }

    void AddNewInfo() {
    }
}
