/*
 * Drives a world-boss panel by tracking which boss scene is open (openScendId, isOpened) and which
 * scene the panel is showing (temSceneId). The fight button is enabled only while a boss is open,
 * and, after SetFightBtnStatus or CallBossSuccess, only when the shown scene matches the open one.
 * The summon button is enabled only while no boss is open. InitBossUI and CallBossSuccess change
 * the open state, and SetCallAward refreshes the reward, cost and buttons for the shown scene.
 * Summon and award clicks are forwarded to delegates the owner assigns.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class BossUIController : MonoBehaviour{

    public UIImageButton m_BtnSummon;
    public UIImageButton m_BtnFight;

    public GameObject m_BtnGain;
    public UILabel m_lblCost;
    public UILabel m_UseableFightCount;
    public ItemCell  m_CallAward;
    public ItemCell[] m_FightAward;
    public BossDataItem[] m_DataItem;
    public UISprite m_CostIcon;

    public GameObject m_Node;
    public UILabel m_CallCDLbl;

    public delegate void OnCallBossHandler();
    public delegate void OnGainBossAward();

    /// <summary>
    /// Scene of the boss currently open; compared with temSceneId to decide whether fighting is
    /// allowed.
    /// </summary>
    private int openScendId = 0;
    private bool isOpened = false;

    public GameObject m_MainNode;

    public OnGainBossAward m_GainHandler;
    public OnCallBossHandler m_CallBossHandler;

    /// <summary>
    /// Scene last passed to SetFightBtnStatus, i.e. the scene the panel currently shows.
    /// </summary>
    private int temSceneId = 0;
    private int callSceneId = 0;

    public void ShowMainNode() {
        if (m_MainNode != null) {
            if (!m_MainNode.activeSelf)
                m_MainNode.SetActive(true);
        }
    }

    /// <summary>
    /// Only isOpen and sceneId are read here; isOpen equal to 1 means open. Unlike
    /// SetFightBtnStatus, the fight button follows the open flag alone, without comparing scenes.
    /// </summary>
    public void InitBossUI(int isOpen, int sceneId, string bossName, int retain_time, int call_cd_time, List<PBAward> awards, string call_role_name, List<PBBossHistory> history){
        openScendId = sceneId;
        bool openFlag = isOpen == 1;
        isOpened = openFlag;
        m_BtnFight.enable = openFlag;
        m_BtnSummon.enable = !isOpened;
    }

    public void SetFightableCount(int curCount, int totalCount) {
        m_UseableFightCount.text = string.Format(CDataMgr.GetText(30129), curCount,totalCount);
    }

    /// <summary>
    /// index must be within m_DataItem; the item gets its data first, then the fight node is shown
    /// or hidden by showCount.
    /// </summary>
    public void SetItemData(int index, string name, int power, int usableCount, int sceneId, object data, bool check, bool showCount) {
        
        m_DataItem[index].SetData(name, power, usableCount, sceneId, data, check);
        m_DataItem[index].ShowFightNode(showCount);
    }

    //召唤成功，状态变为战斗
    public void CallBossSuccess(string call_role_name,string boss_name,int sceneId) {
        // The open scene is the summoned boss's scene, whoever summoned it.
        openScendId = sceneId;
        // Players who did not summon get a 30-second prompt: its first callback sends the
        // enter-scene request, and the second clears isMeCallWorldBoss. The summoner gets a centre
        // tip instead.
        if(!Singleton<Client>.Instance.ActivityBossMgr.isMeCallWorldBoss){
            string text = string.Format(CDataMgr.GetText(30126),call_role_name,boss_name);
            MessageBox mb = new MessageBox();
            mb.ShowTimeBtn(text, this.gameObject, () => {
                CClientSendMessage.SendEnterWorldBossScene();
            }, () => {
                Singleton<Client>.Instance.ActivityBossMgr.isMeCallWorldBoss = false;
            }, 30f, UIWidget.Pivot.Center);
        }
        else
        {
            Client.DoTishiCentreSimple(30122, 1);
        }
        isOpened = true;
        // Fight stays disabled if the panel shows a different scene than the one just opened.
        m_BtnFight.enable = temSceneId == openScendId;
        m_BtnSummon.enable = !isOpened;
    }

    /// <summary>
    /// Null or empty input changes nothing, not even the gain button. With 5 awards and 3 cells the
    /// loop stops at 3; with 2 awards and 3 cells, cell 2 is hidden.
    /// </summary>
    public void SetAwards(List<PBAward> awards) {
        if (awards != null && awards.Count > 0) {
            int index = 0;
            for (int i = 0; i < awards.Count; i++) {
                if (i >= m_FightAward.Length)
                    break;
                SetFightAward(i, (int)awards[i].param1, awards[i].param2);
                index++;
            }
            if (index < m_FightAward.Length) {
                for (int j = index; j < m_FightAward.Length; j++) {
                    m_FightAward[j].gameObject.SetActive(false);
                }
            }
            // Must run after the loop, because each SetFightAward call hides the gain button.
            m_BtnGain.SetActive(true);
        }
    }

    private void OnClose() {
        gameObject.SetActive(false);
    }

    //召唤Boss
    private void SummonBoss() {
        if (m_CallBossHandler != null) {
            // Captures the scene shown when summon was pressed; the open scene comes from the
            // server's call status in CallBossSuccess.
            callSceneId = temSceneId;
            m_CallBossHandler();
        } else {
            Debug.Log("call boss handler is null");
        }
    }

    /// <summary>
    /// Resets the activity-boss manager before asking the server to enter the scene.
    /// </summary>
    private void EnterScene() {
        Singleton<Client>.Instance.ActivityBossMgr.Reset();
        CClientSendMessage.SendEnterWorldBossScene();
    }

    /// <summary>
    /// Forwards the gain click to the handler the owner assigned.
    /// </summary>
    private void GainBossAward() {
        m_GainHandler();
    }
    public void SetCallAward(int itemId, int count, int sceneId, int costType, int cost) {
        CItem item = new CItem(itemId, 0);
        if (item != null) {
            if(item.GetFunction() == 20)//装备图标
                m_CallAward.SetItem(new CEquipItem(itemId));
            else
                m_CallAward.SetItem(item);
            UILabel numLbl = m_CallAward.GetComponentInChildren<UILabel>();
            if (numLbl != null) {
                numLbl.text = Helper.GetBagItemNum(count);
            }
        }
        // Cost and button state are refreshed even when the item cell is not updated.
        SetCost(costType, cost);
        SetFightBtnStatus(sceneId);
    }
                
    /// <summary>
    /// Records the shown scene so that CallBossSuccess and SummonBoss can compare against it later.
    /// </summary>
    private void SetFightBtnStatus(int sceneId) {
        temSceneId = sceneId;
        bool enable = (isOpened && sceneId == openScendId)?true:false;
        m_BtnFight.enable = enable;
        m_BtnSummon.enable = !isOpened;
    }

    private void SetCost(int costType, int cost) {
        // Any other costType leaves the previous icon unchanged; only the cost text is rewritten.
        switch (costType) {
            case 1: m_CostIcon.spriteName = "goldmoney";break;
            case 2: m_CostIcon.spriteName = "diamond"; break;
            case 3: m_CostIcon.spriteName = "diamond_red"; break;
        }
        m_lblCost.text = string.Format(CDataMgr.GetText(30094),cost);
    }

    public void SetCallRoleInfo(string roleName, bool show) {
        if (show) {
            m_CallCDLbl.text = string.Format(CDataMgr.GetText(30088), roleName);
        }
        ShowNode(show);
    }

    /// <summary>
    /// Hiding the label moves m_Node down 24 units, and showing it moves the node back to the
    /// origin.
    /// </summary>
    public void ShowNode(bool show) {
        if (show) {
            m_CallCDLbl.gameObject.SetActive(true);
            m_Node.transform.localPosition = new Vector3(0, 0, 0);
        }
        else {
            m_CallCDLbl.gameObject.SetActive(false);
            m_Node.transform.localPosition = new Vector3(0, -24, 0);
        }
    }

    /// <summary>
    /// index must be within m_FightAward. Items whose function is 20 are shown as CEquipItem.
    /// </summary>
    public void SetFightAward(int index, int itemId, int itemNum) {
        CItem item = new CItem(itemId, 0);
        if (item != null) {
            m_FightAward[index].gameObject.SetActive(true);
            if (item.GetFunction() == 20)//装备图标
                m_FightAward[index].SetItem(new CEquipItem(itemId));
            else
                m_FightAward[index].SetItem(item);
            UILabel numLbl = m_FightAward[index].GetComponentInChildren<UILabel>();
            if (numLbl != null) {
                numLbl.text = Helper.GetBagItemNum(itemNum);
            }
        }
        m_BtnGain.SetActive(false);
    }

}
