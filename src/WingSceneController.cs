/*
 * Switches the wing scene's panels held in WingUIs by index. It needs at least eight entries,
 * since indexes 0, 1, 2 and 4 to 7 are used. Manager events that open the virtue (4) and battle
 * (5) panels are subscribed in Awake and removed in OnDestroy. Start shows panel 1 after a return
 * from battle and panel 0 otherwise. Update drives Client.Instance.Update every frame.
 */
using UnityEngine;

public class WingSceneController : MonoBehaviour {

    /// <summary>
    /// 0为默认界面，1为离开战斗界面
    /// </summary>
    public GameObject[] WingUIs;

    void Awake()
    {
        Client.WingMgr.OpenWingBattleUI += new WingManager.OnOpenWingBattleUI(OpenWingBattleUI);
        Client.WingMgr.OpenWingVirtueUI += new WingManager.OnOpenWingVirtueUI(OpenWingVirtueUI);  
    }

    void Start()
    {
        CloseUIs();

        if (Client.WingMgr.bOutFromBattle)
        {
            // Cleared so that the next load of the scene opens the default panel.
            Client.WingMgr.bOutFromBattle = false;
            WingUIs[1].SetActive(true);
        }
        else
        {
            WingUIs[0].SetActive(true);
        }
    }

    void OnDestroy()
    {
        Client.WingMgr.OpenWingBattleUI -= OpenWingBattleUI;
        Client.WingMgr.OpenWingVirtueUI -= OpenWingVirtueUI;
    }
    //光效界面
    void OnWingLightBtn()
    {
        CloseUIs();
        WingUIs[2].SetActive(true);
    }

    //下一重界面
    void OnNextWingBtn()
    {
        // At level 9 it shows E_CT_7270 and does not open panel 6.
        if (Client.WingMgr.CurWing.Level == 9)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7270), 1);
            return;
        }
        // Opened without CloseUIs, so it appears over whatever is already shown.
        WingUIs[6].SetActive(true);
        
    }
    
    //关闭UI
    void CloseUIs()
    {
        for (int i = 0; i < WingUIs.Length; i++)
        {
           WingUIs[i].SetActive(false);
        }
    }
    //打开战斗界面
    void OpenWingBattleUI(St_WingMapBatt batt)
    {
        // Activated before SetData, so the panel's own OnEnable runs before it gets the battle.
        WingUIs[5].SetActive(true);
        WingUIs[5].GetComponent<WingBattleUI>().SetData(batt);
    }

    void OpenWingVirtueUI(St_Virtue virtue) {
        WingUIs[4].SetActive(true);
        WingUIs[4].GetComponent<UpgradeVirtueUIController>().SetData(virtue);
    }
    

    //打开选择界面
    void OnShowBtn()
    {
        WingUIs[7].SetActive(true);
    }

    void Update()
    {
        Client.Instance.Update();
    }
}
