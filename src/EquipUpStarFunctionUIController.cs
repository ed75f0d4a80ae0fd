/*
 * Drives the equipment star-upgrade panel. It shows the placed equipment, the cost item as
 * owned/required, the gold cost and the success rate, all read from an EquipUpStarManager that is
 * rebuilt on every refresh. Client events are attached in OnEnable and detached in OnDisable; they
 * place or cancel the equipment, report upgrade results and trigger refreshes when the inventory
 * changes. A single press sends one request and locks the buttons until the result arrives. The
 * ten-times press runs a coroutine that sends requests one after another, sharing mSendCount and
 * mIsSending with the result handler and the bind-check delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipUpStarFunctionUIController : MonoBehaviour
{
    /// <summary>
    /// Upper bound on the requests one auto run sends before the coroutine restores the buttons and
    /// ends.
    /// </summary>
    const int AutoOperationTimes = 10;

    public EquipBaseItemCell EquipCell;

    public EquipBaseItemCell LuckyRuneCell;

    public UILabel GoldCostCountLabel;

    public UILabel UpStarRateLabel;

    public GameObject SuccessEffectStar;

    public GameObject SuccessEffectCrt;

    private EquipUpStarManager m_UpStarManager = null;

    private CItem m_Equip;

    /// <summary>
    /// Requests sent in the current auto run. While it is above zero, PutUpStarEquip ignores new
    /// equipment and EquipUpStarResult leaves the buttons locked. The coroutine and the bind-check
    /// delegate reset it to 0.
    /// </summary>
    private int mSendCount = 0;

    /// <summary>
    /// True from sending a request until its result arrives; the auto coroutine waits on it, so
    /// only one request is outstanding at a time.
    /// </summary>
    private bool mIsSending = false;
    /// <summary>
    /// Static, so the checkbox choice made in OnTenTimesBtn is shared by every instance and
    /// survives the panel closing.
    /// </summary>
    private static bool IsNeedConfirmForUpgrade = false;

    void OnEnable()
    {
        Singleton<Client>.Instance.PutUpStarEquip += new Client.OnPutUpStarEquip(PutUpStarEquip);
        Singleton<Client>.Instance.EquipUpStarResult += new Client.OnEquipUpStarResult(EquipUpStarResult);
        Singleton<Client>.Instance.CancleUpStarEquip += new Client.OnCancleUpStarEquip(CancleUpStarEquip);
        Singleton<Client>.Instance.InventoryChange += new Client.OnInventoryChange(RefreshUI);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.PutUpStarEquip -= new Client.OnPutUpStarEquip(PutUpStarEquip);
        Singleton<Client>.Instance.EquipUpStarResult -= new Client.OnEquipUpStarResult(EquipUpStarResult);
        Singleton<Client>.Instance.CancleUpStarEquip -= new Client.OnCancleUpStarEquip(CancleUpStarEquip);
        Singleton<Client>.Instance.InventoryChange -= new Client.OnInventoryChange(RefreshUI);
    }
    private void CancleUpStarEquip(CItem equip)
    {
        if (m_Equip == equip)
        {
            ClearUI();
        }
    }

    void EquipSetUIOpenData(object para)
    {
        if (para != null)
        {
            PutUpStarEquip(para as CItem);
        }
    }

    private void ClearUI()
    {
        m_Equip = null;
        m_UpStarManager = null;
        EquipCell.SetItem(null);
        LuckyRuneCell.SetItem(null);
    }

    public void PutUpStarEquip(CItem equip)
    {
        // The shown equipment cannot be swapped during an auto run, because the coroutine keeps
        // upgrading the item held by m_UpStarManager.
        if (mSendCount > 0)
        {
            return;
        }

        m_Equip = equip;
        SetBtnColliderState(true);
        RefreshUI();
    }
    void DoUpStarFail()
    {
        RefreshUI();
    }

    void DoUpStarSuccess(int level)
    {
        GameObject go;
        // Level 1 clones the star effect at 80x80; any other level clones the other effect at
        // 95x63. Both tweens restart at 0.8 s and scale from the size just set. Text 321 plus the
        // level, e.g. " +2", then floats in green over the cost cell.
        if (level == 1)
        {
            go = NGUITools.AddChild(SuccessEffectStar.transform.parent.gameObject, SuccessEffectStar);
            go.transform.localScale = new Vector3(80, 80, 1);
        }
        else
        {
            go = NGUITools.AddChild(SuccessEffectCrt.transform.parent.gameObject, SuccessEffectCrt);
            go.transform.localScale = new Vector3(95, 63, 1);
        }
        GameObjectOperator.SetGameObjectActive(go);
        TweenPosition tposition = go.GetComponent<TweenPosition>();
        TweenScale tscale = go.GetComponent<TweenScale>();
        tposition.duration = 0.8f;
        tscale.duration = 0.8f;
        tscale.from = go.transform.localScale;
        tposition.enabled = true;
        tscale.enabled = true;

        TextTip.SimpleAdd(LuckyRuneCell.gameObject, CDataMgr.GetText(321) + " +" + level, Color.green);
    }

    private void EquipUpStarResult(int result, int level, int failCount)
    {
        // A result of 0 is a failure: the server's fail count is stored on the equipment and the
        // panel refreshes at once. The success path does not refresh here; OnUpGradeEffectEnd
        // does.
        if (result == 0)
        {
            if (m_UpStarManager != null)
            {
                (m_UpStarManager.Equip as CEquipItem).UpgradeFailCount = failCount;
            }
            DoUpStarFail();
        }
        else
        {
            DoUpStarSuccess(level);
            //如果强化成功，失败次数需要重置
            if (m_UpStarManager != null)
            {
                (m_UpStarManager.Equip as CEquipItem).UpgradeFailCount = 0;
            }
        }
        mIsSending = false;
        // During an auto run the coroutine decides when the buttons come back, so this handler
        // re-enables them only when no run is active.
        if (mSendCount == 0)
        {
            SetBtnColliderState(true);
        }
    }

    void OnUpGradeEffectEnd()
    {
        RefreshUI();
        List<string> bundleNameList = new List<string>();
        bundleNameList.Add("Assets/Resources/Music/Summary/item_down.wav");
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(bundleNameList, OnShakeCallback, null);
    }

    void OnShakeCallback(object userData)
    {
        // Unity's overloaded null check catches a panel destroyed while the sound bundle was still
        // downloading.
        if (this != null && gameObject != null)
        {
            UIShake shake = GetComponent<UIShake>();
            if (shake != null)
            {
                shake.Shake();
                //音乐播放
                AudioClip audioClip = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/item_down.wav", string.Empty, true, typeof(UnityEngine.Object)) as AudioClip;
                NGUITools.PlaySound(audioClip, Helper.GetMusicEffectVal());
            }
        }
    }

    void RefreshUI()
    {
        if (m_Equip == null)
        {
            return;
        }
        m_UpStarManager = new EquipUpStarManager(m_Equip);
        EquipCell.SetItem(m_UpStarManager.Equip);
        int costItemId = m_UpStarManager.GetCostItemId();
        // Ids -1 and 0 both mean there is no cost item. With 3 owned and 5 needed, the cell shows
        // a red "3/5"; with 5 or more owned it turns green.
        if (costItemId != -1 && costItemId != 0)
        {
            LuckyRuneCell.SetItem(new CItem(costItemId));
            int costItemCount = m_UpStarManager.GetCostItemCount();
            int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(costItemId);

            if (haveCount >= costItemCount)
            {
                LuckyRuneCell.SetItemCountStr(ColorOperation.MakeGreenColor(haveCount + "/" + costItemCount));
            }
            else
            {
                LuckyRuneCell.SetItemCountStr(ColorOperation.MakeRedColor(haveCount + "/" + costItemCount));
            }
        }
        else
        {
            LuckyRuneCell.SetItem(null);
        }
        GoldCostCountLabel.text = m_UpStarManager.GetGoldCost().ToString();
        UpStarRateLabel.text = m_UpStarManager.GetUpStarProbabilityStr();
    }

    private void OnUpStarBtn()
    {
        // A null manager means no equipment has been placed, so tip -202011 is shown.
        if (null == m_UpStarManager)
        {
            Client.DoTishiCentreSimple(-202011);
            return;
        }

        // Bound equipment upgrades directly. Unbound equipment goes through CheckIfItemIsBind with
        // text 15033 and DoUpStarOperator as the continuation. When the last delegate runs, it
        // stops the auto coroutine and resets the counters and buttons.
        if (m_UpStarManager.Equip.m_bBind == true)
        {
            DoUpStarOperator(null);
        }
        else
        {
            ClientOperator.CheckIfItemIsBind(m_UpStarManager.Equip, DoUpStarOperator, 15033, delegate()
            {
                this.StopAllCoroutines();
                CancelInvoke("WaitToSendUpgradeMessage");
                mIsSending = false;
                mSendCount = 0;
                SetBtnColliderState(true);
            });
        }
    }

    private void DoUpStarOperator(CItemProto item)
    {
        if (m_UpStarManager.CheckEquipCanUpStar() == true)
        {
            mIsSending = true;
            SetBtnColliderState(false);
            CClientSendMessage.SendEquipUpStar(m_UpStarManager.GetItemId());
        }
        else
        {
            mIsSending = false;
            SetBtnColliderState(true);
        }
    }

    private void OnTenTimesBtn()
    {
        if (null == m_UpStarManager)
        {
            Client.DoTishiCentreSimple(-202011);
            return;
        }

        // Confirmation is skipped while a guide click is showing. Otherwise the request passes
        // through the AutoUpgradeEquip VIP action and a message box; ticking its checkbox turns
        // later confirmations off.
        if (false == Client.GuideMgr.isShowGuideClick && IsNeedConfirmForUpgrade == true)
        {
            Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoUpgradeEquip, () =>
                {
                    MessageBox mb = new MessageBox();
                    mb.Show(CDataMgr.GetText(200073), gameObject, () =>
                        {
                            StartUpgrade();
                        }, null, delegate(bool isChecked)
                        {
                            IsNeedConfirmForUpgrade = !isChecked;
                        });
                });
        }
        else
        {
            StartUpgrade();
        }
    }
    void StartUpgrade()
    {
        StartCoroutine(WaitToSendUpgradeMessage());
    }

    private void SetBtnColliderState(bool state)
    {
        UIImageButton[] btns = GetComponentsInChildren<UIImageButton>();
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].gameObject.collider.enabled = state;
        }
    }
    IEnumerator WaitToSendUpgradeMessage()
    {
        // Trace: the first pass sends request 1, then yields each frame until the result clears
        // mIsSending. After the tenth send, a failed CheckEquipCanUpStar or a cleared manager, the
        // buttons are restored, the counters reset and the coroutine ends.
        while (true)
        {
            if (mIsSending)
            {
                yield return 1;
            }
            else
            {
                if (mSendCount < AutoOperationTimes && m_UpStarManager != null && m_UpStarManager.CheckEquipCanUpStar())
                {
                    OnUpStarBtn();
                    // Set here as well, because OnUpStarBtn may hand off to a bind check instead
                    // of sending, and the loop must not send again meanwhile.
                    mIsSending = true;
                    mSendCount++;
                }
                else
                {
                    SetBtnColliderState(true);
                    mSendCount = 0;
                    mIsSending = false;
                    yield break;
                }
            }
        }
    }
}
