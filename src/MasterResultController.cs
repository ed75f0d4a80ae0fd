/*
 * Drives the equipment-master upgrade panel for one selected part: its icon, its level against the
 * role's level, current and next-level effect lines, and the next cost. Selection arrives through
 * the client's change-item event carrying a MasterCell, or through InitUI, which takes the
 * manager's first item; both end in FreshUI, which the init-UI event also calls. Each frame Update
 * reads the equip_master cooldown cup to show remaining time and switch the button label. A
 * level-up reply updates the shown item when positions match, then redraws, shows a tip and plays
 * an effect.
 */
using UnityEngine;
using System.Collections;

public class MasterResultController : MonoBehaviour
{
    public UILabel equip_name_lbl;
    public UILabel equip_level_lbl;

    public UILabel money_lbl;
    public UILabel remain_ml;

    public GameObject[] currEff;    //current effect
    public GameObject[] lateEff;    //update effect

    private MasterData currentItem;
    private string[] currentEffect;
    private string[] updateEffect;

    private int curMoney;     //current need money

    public UIImageButton masterBtn;
    public GameObject masterItem;
    public GameObject watercupObj;

    public UILabel cell_equip_name_lbl;

    private MasterCell lastPressCell;   //last pressed CD ,for change select cell's bgState

    public MasterData CurrItem
    {
        get
        {
            return currentItem;
        }
        set
        {
            currentItem = value;
        }
    }

    /// <summary>
    /// Handlers are attached only while enabled and detached in OnDisable, so a disabled panel
    /// ignores selection, init and level-up events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Client>.Instance.ChangeMasterItem += OnChoosedMaster;
        Singleton<Client>.Instance.InitMasterUI += FreshUI;
        Singleton<Client>.Instance.EquipMasterLevelUp += EquipMasterLevelUpResult;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ChangeMasterItem -= OnChoosedMaster;
        Singleton<Client>.Instance.InitMasterUI -= FreshUI;
        Singleton<Client>.Instance.EquipMasterLevelUp -= EquipMasterLevelUpResult;
    }
	// Update is called once per frame
	void Update () 
    {
	    // A null cup skips the whole frame's update, leaving the time text and button label as
	    // they were.
	    TimeWaterCup tb = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_master);
        if (tb != null)
        {
            if (tb.NowML > 0)
            {
                watercupObj.SetActive(true);
                // Remaining amount is rounded up and shown as minutes and seconds, e.g. 125.3
                // becomes 126, shown as 02:06, in red while forbidden.
                int minGet = (int)System.Math.Ceiling(tb.NowML);
                remain_ml.text = string.Format("{0:d2}:{1:d2}", minGet/60, minGet%60);
                remain_ml.color = tb.Forbid ? Color.red : Color.white;
            }
            else
            {
                watercupObj.SetActive(false);
                remain_ml.text = string.Empty;
            }


            // Button text switches between two texts depending on whether the cooldown forbids
            // upgrading, and is only touched while the button is active.
            if (masterBtn.gameObject.activeSelf)
            {
                if (!tb.Forbid)
                {
                    UILabel btn_lbl = masterBtn.gameObject.GetComponentInChildren<UILabel>();
                    btn_lbl.text = CDataMgr.GetText(EClientText.E_CT_30009);
                }
                else
                {
                    UILabel btn_lbl = masterBtn.gameObject.GetComponentInChildren<UILabel>();
                    btn_lbl.text = CDataMgr.GetText(EClientText.E_CT_303);
                }
            }
        }
	}

    void OnChoosedMaster(object user_data)
    {
        if (user_data != null)
        {
            if (lastPressCell != null)
            {
                lastPressCell.HideSelectBg();
            }

            // Payload is expected to be a MasterCell; its item becomes the shown one and the cell
            // is remembered so its background can be cleared on the next choice.
            MasterCell mc = user_data as MasterCell;
            lastPressCell = mc;
            CurrItem = mc.mItem;
            FreshUI();
        }
        else
        {
            Debug.LogWarning("user data is null");
        }
    }

    public void InitUI()
    {
        CurrItem = EquipMaster.mSelf.MasterMgr.getMasterItem(0);
        FreshUI();
    }
	/// <summary>
	/// Requires CurrItem to be set, by InitUI or a chosen cell, before it runs.
	/// </summary>
	private void FreshUI()
    {
        UILabel levelLbl = masterItem.GetComponentInChildren<UILabel>();
        // Level 0 shows an empty level badge instead of "Lv.0".
        if (CurrItem.Level > 0)
        {
            levelLbl.text = string.Format("Lv.{0}", CurrItem.Level);
        }
        else
        {
            levelLbl.text = string.Empty;
        }

        equip_name_lbl.text = CDataMgr.EquipMasterICON.GetDataByNumber<string>(CurrItem.Pos, WDB_MasterIconField.PartName);
        equip_level_lbl.text = CurrItem.Level.ToString() + "/" + Client.ClientRole.level.ToString();

        ItemCellImageData curItem = masterItem.GetComponentInChildren<ItemCellImageData>();
        curItem.SetImageData(CDataMgr.EquipMasterICON.GetDataByNumber<string>(CurrItem.Pos, WDB_MasterIconField.PartIcon));

        currentEffect = EquipMaster.mSelf.MasterMgr.getEffect(CurrItem.Level, CurrItem.Pos);
        updateEffect = EquipMaster.mSelf.MasterMgr.getEffect(CurrItem.NextLevel(), CurrItem.Pos);
        //cal current effect
        int curCount = 0;
        // Non-empty effect strings are packed into currEff from slot 0 and later slots get empty
        // text. Example: effects "", A, B fill slots 0 and 1 and blank slot 2; blanked slots keep
        // their active state.
        for (int i = 0; i < currentEffect.Length; i++)
        {
            string key = currentEffect[i];
            if (!string.IsNullOrEmpty(key) && (currEff[curCount] != null))
            {
                currEff[curCount].SetActive(true);
                UILabel keyValue = currEff[curCount].GetComponentInChildren<UILabel>();
                if (keyValue != null)
                {
                    keyValue.text = key;
                    curCount++;
                }    
            }
        }
        //hide the other empty effect tip
        if (curCount < currEff.Length)
        {
            for (int i = curCount; i < currEff.Length; i++)
            {
                currEff[i].GetComponentInChildren<UILabel>().text = string.Empty;
            }
        }

        //update item's effect tip
        curCount = 0;
        // Same packing for the next-level effects into lateEff.
        for (int i = 0; i < updateEffect.Length; i++)
        {
            string key = updateEffect[i];
            if (!string.IsNullOrEmpty(key) && (lateEff[curCount] != null))
            {
                lateEff[curCount].SetActive(true);
                UILabel keyValue = lateEff[curCount].GetComponentInChildren<UILabel>();
                if (keyValue != null)
                {
                    keyValue.text = key;
                    curCount++;
                }
            }
        }

        if (curCount < lateEff.Length)
        {
            for (int i = curCount; i < lateEff.Length; i++)
            {
                lateEff[i].GetComponentInChildren<UILabel>().text = string.Empty;
            }
        }


        // Cost comes from the cost table at the current level and is passed with the next level to
        // build the money text.
        curMoney = EquipMaster.mSelf.MasterMgr.getCostWithField(CurrItem.Level, WDB_MasterCostField.Num);
        money_lbl.text = EquipMaster.mSelf.MasterMgr.getNextMoney(CurrItem.NextLevel(), curMoney);
    }

    /// <summary>
    /// If the cooldown does not forbid upgrading, local checks for whether the item can level up
    /// and for enough money must pass before SendMasterEquipUp(pos, 1); if it does, a message box
    /// offers to unfreeze the cooldown.
    /// </summary>
    private void EquipMasterResp()
    {
        if (CurrItem != null)
        {
            TimeWaterCup tb = Client.SysCDGroup.GetWaterCup(SystemCD2.equip_master);
            if (tb != null)
            {            
                if (!tb.Forbid)
                {
                    //local check
                    if (!CurrItem.CanMasterEquipUp())
                    {
                        Client.ShowSystemText(EClientText.E_CT_305);
                        return;
                    }
                    //local check
                    if (!EquipMaster.mSelf.MasterMgr.isEnoughMoney(CurrItem.NextLevel()))
                    {
                        Client.ShowSystemText(EClientText.E_CT_1102);
                        return;
                    }

                    CClientSendMessage.SendMasterEquipUp(CurrItem.Pos, 1);
                }
                else
                {
                    MessageBox mb = new MessageBox();
                    // Ceiling of the remaining amount divided by 60 in floating point, truncated,
                    // then plus one: 125.3 gives 126 / 60 = 2.1, truncated to 2, shown as 3.
                    int minite = (int)(System.Math.Ceiling(tb.NowML)/60);
                    minite += 1;     //加1向上取整
                    mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_310), minite), gameObject,
                        delegate()
                        {
                            // The same minute count is compared with the blue diamond balance; the
                            // unfreeze request is sent only when the balance covers it.
                            if (Client.BlueDiamond >= minite)
                            {
                                CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.equip_master, 0);
                            }
                            else
                            {
                                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);       //钻石不足
                            }
                        },
                        null
                    );
                }
            }
        }
        else
        {
            Debug.LogWarning("current master item is null");
        }
    }

    void ResetMasterCD()
    {
        CClientSendMessage.SendUnfreezeSysCD(SystemCDGroup.equip_master, 0);
    }

    private void EquipMasterLevelUpResult(int pos, int level)
    {
        // The server's reply sets the level of the item it names; another part's cell takes its
        // own reply (EquipMasterController), so the shown item is changed only when it is that one.
        if (CurrItem.Pos == pos)
        {
            CurrItem.Level = level;
        }

        // Redraw and tip run for every reply, whichever position it names.
        FreshUI();
        ShowTextTip();

        StartCoroutine(PlayEffect(masterItem.transform));
    }

    IEnumerator PlayMusic()
    {
        yield return new WaitForSeconds(0.1f);
        NGUITools.PlaySound(Resources.Load("Music/scene/chui") as AudioClip, Helper.GetMusicEffectVal());
    }

    /// <summary>
    /// Same timed merge animation as the resonance panel: spawned beside the slot and destroyed
    /// after two seconds.
    /// </summary>
    IEnumerator PlayEffect(Transform slot)
    { 
        GameObject gPrefab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
        Transform initTrans = gPrefab.transform;
        GameObject gObject = (GameObject)GameObject.Instantiate(gPrefab, initTrans.position, initTrans.rotation);
        gObject.transform.parent = slot.parent;
        gObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        gObject.transform.localPosition = slot.localPosition;
        
        yield return new WaitForSeconds(2.0f);
        Destroy(gObject);
    }

    /// <summary>
    /// Floats the level-up text in green above the master button.
    /// </summary>
    void ShowTextTip()
    {
        string text = CDataMgr.GetText(EClientText.E_CT_30032);
        TextTip.Add("Prefab/UI/TextTip", masterBtn.gameObject, text, Color.green, new Vector3(0.0f, 20.0f, 2.0f));
    }
}
