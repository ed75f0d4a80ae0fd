/*
 * While enabled, requests the fairy rank and, when the reply event fires, builds one cell entry
 * per fairy table row, pairing each fairy ID with an avatar, then hands the list to the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class FairyTempleController : MonoBehaviour
{
    public GridViewController TempleCellParent;

    public FairyAndRoleAvatar[] Avatars;

    private int AvatarsCount = 4;

    private void OnEnable()
    {
        Singleton<Client>.Instance.FairyRank += OnGetFairyRankInfo;

        CClientSendMessage.SendFairyRank();
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.FairyRank -= OnGetFairyRankInfo;
    }

    void OnClose()
    {
        Destroy(gameObject);
    }

    void OnGetFairyRankInfo()
    {
        if(Avatars == null)
        {
            Debug.Log("Fairy Temple's avatar is null");
            return;
        }
        var list = new List<FairyTempleCellInfo>();
        
        var count = CDataMgr.Fairy.GetRecordCount();

        for (var i = 0; i < count; i++)
        {
            var fairyItemID = CDataMgr.Fairy.GetDataByNumber<int>(i, WDB_Fairy.ID);
            
            // Avatars repeat every four IDs: ID 1 uses index 0, ID 4 uses index 3, and ID 5 goes
            // back to index 0.
            var avatar = Avatars[(fairyItemID - 1) % AvatarsCount];

            list.Add(new FairyTempleCellInfo(fairyItemID, avatar));
        }
                
        TempleCellParent.SetDataSource(list);
    }
}
