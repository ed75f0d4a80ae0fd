/*
 * A clickable scene trigger. Init stores the trigger's table ID and updates its depth, and a click
 * looks up that ID in the city trigger table. Type 1 opens a battle through the guide controller
 * on the main UI panel, passing the pending battle quest's Direct value when such a quest exists.
 * Type 0 sends a travel request to the linked city map when the player's level meets that map's
 * UnLock value, and removes all players from the city scene first. Clicks are ignored while
 * m_ReceiveClickEvent is false.
 */
using UnityEngine;
using EasyMotion2D;

public class CityTrigger : CityObject 
{
    public int ID;

    void Awake () 
    {
        RenderObject = this.GetComponent<SpriteRenderer>();
    }

    public void Init(int id)
    {
        ID = id;
        UpdateDepth();
    }
	
	private void OnClick() 
	{
        if (!m_ReceiveClickEvent) 
        {
            return;
        }
        CityControl city = CityControl.GetCitySceneControl();
        if (city != null)
        {
            WDBSheetLine ss = CDataMgr.CityTrigger.GetData(ID);
            if (ss != null)
            {
                int type = (int)ss.GetData(WDB_CityTriggerField.Type);
                // Type values other than 0 and 1 do nothing.
                if (type == 1)
                {
                    OpenBattle();
                }
                else if (type == 0)
                {
                    int id = (int)ss.GetData(WDB_CityTriggerField.MapID2);
                    WDBSheetLine data = CDataMgr.City.GetData(id);
                    if (data != null)
                    {
                        int unLock = (int)data.GetData(WDB_CityField.UnLock);
                        // Below the unlock level the click has no effect and shows no message.
                        if (Client.ClientRole.level >= unLock)
                        {
                            CityControl.GetCitySceneControl().DestroyAllPlayer();
                            TransToMap(id);
                        }
                    }
                }
            }
        }
    }
    
    //执行当前主线库引导
    void OpenBattle()
    {
        var mainPanel = GameObject.Find("MainUIPanel");
        if (mainPanel != null)
        {
            var guideCon = mainPanel.GetComponent<GuideViewController>();
            if (guideCon != null)
            {
                var quest = Client.QuestMgr.GetQuest(Client.QuestMgr.BattleMapGuid);
                if (quest != null)
                {
                    // BattleMapGuid is cleared to -1 before the battle opens, so a later click
                    // finds no quest and passes -1.
                    Client.QuestMgr.BattleMapGuid = -1;
                    guideCon.OpenBattle(quest.Direct);
                }
                else
                {
                    guideCon.OpenBattle(-1);
                }
            }
        }
    }
    
    private void TransToMap(int sceneID)
    {
        CClientSendMessage.SendGotoMap(sceneID);
    }
}
