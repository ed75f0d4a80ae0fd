/*
 * Shows the client's network ping on the attached UILabel, refreshed one second after enabling and
 * then every three seconds until disabled.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIPing : MonoBehaviour
{
    private UILabel Ping;

    private void OnEnable()
    {
        if (Ping == null)
        {
            Ping = gameObject.GetComponent<UILabel>();
        }
        InvokeRepeating("UpdateNetworkState", 1, 3f);
    }

    private void OnDisable()
    {
        CancelInvoke("UpdateNetworkState");
    }

    private void UpdateNetworkState()
    {
        SetNetWorkState(Singleton<Client>.Instance.netPing);
    }

    /// <summary>
    /// 设置当前网络状况
    /// </summary>
    public void SetNetWorkState(int time)
    {
        string str = CDataMgr.GetText(46403);
        // Thresholds come from game config rows 191 and 192: a ping below the first is green,
        // below the second yellow, and otherwise red. "[-]" closes the NGUI color tag.
        if (time < CDataMgr.GameConfig.GetData<int>(191, WDB_GameConfig.Param))
        {
            str += string.Format("[00ff00]{0}[-]", time);
        }
        else if (time < CDataMgr.GameConfig.GetData<int>(192, WDB_GameConfig.Param))
        {
            str += string.Format("[ffff00]{0}[-]", time);
        }
        else
        {
            str += string.Format("[ff0000]{0}[-]", time);
        }
        Ping.text = str;
    }
}
