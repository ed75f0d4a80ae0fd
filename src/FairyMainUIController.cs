/*
 * Builds the fairy main screen: one cell per Fairy table row laid out three per line, plus a
 * notice when the player can afford the next world tree level. If the fairy manager has no data
 * yet, Awake subscribes to the all-fairy-info event and sends the enter request, building once the
 * reply arrives; otherwise it builds at once. Buttons open the bag, call settings and help tips.
 */
using UnityEngine;
using System.Collections.Generic;

public class FairyMainUIController : MonoBehaviour
{
    public GameObject m_FairyParent;
    public GameObject m_FairyPrefab;
	public GameObject TreeOfWorldNotice;

    /// <summary>
    /// Position of the first cell; the others step right and down from it.
    /// </summary>
    private Vector3 m_FirstCellPos = new Vector3(-298, 181, 0);

    void Awake()
    {
        if (Singleton<Client>.Instance.FairyMgr.IsInit == false)
        {
            Singleton<Client>.Instance.GetAllFairyInfo += GetAllFairyInfo;
            CClientSendMessage.SendFairyEnter();
        }
        else
        {
            RefreshAll();
        }
    }
    

    private void GetAllFairyInfo()
    {
        // Unsubscribes before building so a later info event does not add a second set of cells.
        Singleton<Client>.Instance.GetAllFairyInfo -= GetAllFairyInfo;
        RefreshAll();
    }

    private void RefreshAll()
    {
        // Removing a handler that was never added leaves a C# event unchanged, so this is harmless
        // on the direct path.
        Singleton<Client>.Instance.GetAllFairyInfo -= RefreshAll;
        FairyManager fairyManager = Singleton<Client>.Instance.FairyMgr;
        int count = CDataMgr.Fairy.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            int fairyId = CDataMgr.Fairy.GetDataByNumber<int>(i, WDB_Fairy.ID);
            CFairy fairy = fairyManager.GetFairy(fairyId);
            GameObject fairyGo = NGUITools.AddChild(m_FairyParent, m_FairyPrefab);
            // Column is i % 3 and row is i / 3; for i = 4 that is column 1, row 1, giving (-298 +
            // 298, 181 - 181) = (0, 0).
            Vector3 pos = m_FirstCellPos + 
                new Vector3(298 * (i % 3),-181 * (i/3),0);
            fairyGo.transform.localPosition = pos;
            GameObjectOperator.SetGameObjectActive(fairyGo);
            fairyGo.GetComponent<FairyInfoCell>().SetFairyInfo(fairy);
        }
        int currentTreeMoney = CDataMgr.FairyTreeLevel.GetData<int>(Singleton<Client>.Instance.FairyMgr.CurrentTreeLevelId, WDB_FairyTreeLevel.Money);
        int currentTreeFairyCoin = CDataMgr.FairyTreeLevel.GetData<int>(Singleton<Client>.Instance.FairyMgr.CurrentTreeLevelId, WDB_FairyTreeLevel.Renown);
        int nextLevelId = CDataMgr.FairyTreeLevel.GetData<int>(Singleton<Client>.Instance.FairyMgr.CurrentTreeLevelId, WDB_FairyTreeLevel.NextId);
        // The notice needs both money and fairy coin to meet the current level's costs and a next
        // level to exist (NextId above 0).
        if (Client.ClientRole.money >= currentTreeMoney && Client.ClientRole.fairy_coin >= currentTreeFairyCoin && nextLevelId > 0)
        {
            TreeOfWorldNotice.SetActive(true);
        }else{
			TreeOfWorldNotice.SetActive(false);
		}
    }

    void OnClose()
    {
        // Hides the parent instead of destroying it, so the built cells stay for the next opening.
        GameObjectOperator.SetGameObjectUnActive(gameObject.transform.parent);
    }

    void BagBtn()
    {
        GameObject bagGo = GameObjectOperator
            .MakeCommonBackBag(gameObject, typeof(FairyBag));
        Vector3 pos = bagGo.transform.localPosition;
        // Only x and y are replaced; the bag keeps its z.
        pos.x = -158.4f;
        pos.y = 122.1f;
        bagGo.transform.localPosition = pos;
    }
    
    void CallBtn()
    {
        GameObject go =NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath("Fairy/FairyCallSettingUI"), gameObject);
        go.transform.localPosition = new Vector3(0,0,-18);
    }
    private void OnQuestionTip()
    {
        int firstDesId = 47116;
        List<int> conList = new List<int>();
        conList.Add(47115);
        Client.DoOpenQuestionTips(firstDesId, conList);
    }
}
