/*
 * While enabled, keeps a table view in step with the flower-gift lists pushed by the client,
 * ignoring any list that arrives before the friend manager is initialised or that has no items.
 */
using UnityEngine;
using net_protocol;

public class FlowerListUIController : MonoBehaviour {

    public TableViewController mTableViewCtrl;

    void OnEnable()
    {
        Singleton<Client>.Instance.GetFlowerPresent += RefreshFlowerList;

        mTableViewCtrl.Init();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GetFlowerPresent -= RefreshFlowerList;
    }

    void RefreshFlowerList(S2CGrantFlowerList data)
    {
        if (!Client.FriendMgr.Inited)
            return;

        if (data == null || data.item == null)
            return;

        mTableViewCtrl.SetDataSources<S2CGrantFlowerItem>(data.item, true);
    }
}
