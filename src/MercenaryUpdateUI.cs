/*
 * Shows a mercenary's quality-upgrade screen: current and next rank names, star slots, the stat
 * bonuses the next rank adds, experience toward the next star, the item and money cost, and the
 * skill or portrait unlocked next. RefreshUI reads the mercenary at
 * Client.MercenaryMgr.ViewMercenarySlotId and derives everything from the Mercenary_Rorm,
 * Mercenary_QualityLv and Mercenary_QualityCost tables plus the main bag. After Start, Client
 * events drive it: mercenary refreshes and inventory changes re-run RefreshUI, quality-up results
 * spawn floating experience text, and star-ups play a star animation before writing the new star
 * count. OnCommonUpdate sends the upgrade request, gated by the item count that RefreshUI last
 * computed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 勇士升级UI
/// </summary>
public class MercenaryUpdateUI : MonoBehaviour
{
    #region Start
    public UILabel m_OldName;
    public UILabel m_NewName;
    public UILabel m_OldRank;
    public UILabel m_NewRank;
    public UILabel m_NewLife;
    public UILabel m_NewMA;
    public UILabel m_NewMD;
    public UILabel m_NewAttack;
    public UILabel m_NewDefence;
    public UISlicedSprite[] m_Stars;
    public UISlider m_ExpBar;
    public UILabel m_ExpLable;
    public UILabel m_NextAttr;
    public UILabel m_CommonCost;
    public UILabel m_NextAddRateLbl;
    public UILabel m_OldAddRateLbl;
    public GameObject m_AvatarParent;
    public GameObject m_AvatarPrefab;
    public GameObject PrefabLblUpdate;
    public GameObject m_CommonBtn;
    public GameObject CrtPrefab;
    public GameObject StarPrefab;
    public UITexture m_Texture;
    public ItemCell m_CostItem;

    //解锁技能
    public UISlicedSprite Circle;
    public UILabel UnLockLbl;
    public UITexture UnLockTex;
    public UILabel CostMoney;
    public GameObject UnLockBtn;
    public GameObject m_Block;

    /// <summary>
    /// Portrait instance created through InitMercenaryAvatar; OnDestroy destroys its game object.
    /// </summary>
    private MercenaryAvatar avatar;
    /// <summary>
    /// Mercenary loaded by the last RefreshUI; RefreshStar and UnLockTexUI read it, so RefreshUI
    /// must have run first.
    /// </summary>
    private Mercenary mer;
    /// <summary>
    /// Star count received in MercenaryUpStar, held until RefreshStar applies it after its delay.
    /// </summary>
    private int newStarNum;
    /// <summary>
    /// Crit and star effect objects in creation order; DestroyCrt and EndStar remove the oldest
    /// first, so each finished tween is paired with the effect created first.
    /// </summary>
    private List<GameObject> CrtList = new List<GameObject>();
    private List<GameObject> StarList = new List<GameObject>();
    /// <summary>
    /// Skill the next rank unlocks, or -1 when there is none; ShowTips shows nothing while it is
    /// -1.
    /// </summary>
    private int m_NextOpenSkill = -1;

    /// <summary>
    /// Item required for the current star's upgrade, set by RefreshUI; while it is -1,
    /// OnCommonUpdate skips the item check.
    /// </summary>
    private int mCostItemId = -1;
    /// <summary>
    /// Whether the bag held at least the required count at the last refresh.
    /// </summary>
    private bool mItemEnough;
    /// <summary>
    /// Draws once before subscribing, so the screen is filled even if no event arrives.
    /// </summary>
    void Start()
    {
        RefreshUI();
        Client.Instance.RefreshMercenary += new Client.OnRefreshMercenary(RefreshUI);
        Client.Instance.RefreshMercenaryBattleAttr += new Client.OnRefreshMercenaryBattleAttr(RefreshMercenaryBattleAttr);
        Client.Instance.MercenaryUpQuality += new Client.OnMercenaryUpQuality(CreateLbL);
        Client.Instance.MercenaryUpStar += new Client.OnMercenaryUpStar(MercenaryUpStar);
        Client.Instance.InventoryChange += new Client.OnInventoryChange(RefreshUI);
    }

    /// <summary>
    /// Removing a freshly built delegate works because delegates compare by target and method, so
    /// each handler added in Start comes off here.
    /// </summary>
    void OnDestroy()
    {
        Client.Instance.RefreshMercenary -= new Client.OnRefreshMercenary(RefreshUI);
        Client.Instance.RefreshMercenaryBattleAttr -= new Client.OnRefreshMercenaryBattleAttr(RefreshMercenaryBattleAttr);
        Client.Instance.MercenaryUpQuality -= new Client.OnMercenaryUpQuality(CreateLbL);
        Client.Instance.MercenaryUpStar -= new Client.OnMercenaryUpStar(MercenaryUpStar);

        Client.Instance.InventoryChange -= new Client.OnInventoryChange(RefreshUI);

        // The portrait is destroyed and its parent hidden so neither lingers in the scene after
        // this screen closes.
        if (avatar != null)
        {
            Object.Destroy(avatar.gameObject);
            avatar = null;
        }
        if (m_AvatarParent != null) m_AvatarParent.SetActive(false);
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void RefreshUI()
    {
        // Hides both name labels and disables every star slot first, so slots beyond the counts
        // drawn below stay hidden. When the viewed slot holds a mercenary, it then fills the
        // current-rank, next-rank, experience and cost sections in that order; with no mercenary
        // the screen stays cleared.
        GameObjectOperator.SetGameObjectUnActive(m_OldName);
        GameObjectOperator.SetGameObjectUnActive(m_NewName);

        for (int i = 0; i < m_Stars.Length; i++)
        {
            m_Stars[i].enabled = false;
        }
        //刷新旧数据
        mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        if (mer != null)
        {
            WDBSheetLine mercenaryData = CDataMgr.Mercenary_Rorm.GetData(mer.MercenaryID);
            int oldStarNum = mercenaryData.GetData<int>(WDB_Mercenary_Rorm.QualityStarNum);
            int nowStarNum = mer.Star;
            // A star count of -1 on the mercenary's row marks a rank without its own star track.
            // Otherwise it draws that many empty slots and fills the first Star of them, e.g. 5
            // slots with Star 2 gives two full and three empty. Both counts must not exceed
            // m_Stars.Length.
            if (oldStarNum != -1)
            {
                for (int i = 0; i < oldStarNum; i++)
                {
                    m_Stars[i].spriteName = "fight_star_empty";
                    m_Stars[i].enabled = true;
                }
                for (int i = 0; i < nowStarNum; i++)
                {
                    m_Stars[i].spriteName = "fight_star_full";
                }
            }
            else
            {
                // For a rank without stars, the row whose Next points at this mercenary gives the
                // previous rank's star count, and all of those are drawn full. If no row points
                // here, oldStarNum stays -1 and no star is shown.
                int allRow = CDataMgr.Mercenary_Rorm.GetRecordCount();
                for (int i = 0; i < allRow; i++)
                {
                    int MercenaryId = CDataMgr.Mercenary_Rorm.GetDataByNumber<int>(i, WDB_Mercenary_Rorm.Next);
                    if (mer.MercenaryID == MercenaryId)
                    {
                        oldStarNum = CDataMgr.Mercenary_Rorm.GetDataByNumber<int>(i, WDB_Mercenary_Rorm.QualityStarNum);
                        break;
                    }
                }

                for (int i = 0; i < oldStarNum; i++)
                {
                    m_Stars[i].spriteName = "fight_star_full";
                    m_Stars[i].enabled = true;
                }
            }

            m_OldName.text = mercenaryData.GetData<string>(WDB_Mercenary_Rorm.MercenaryName);
            m_OldRank.text = mercenaryData.GetData<string>(WDB_Mercenary_Rorm.QualityDesc) + ":" + m_OldName.text;
            // The combat rate is divided by 100 with integer division, so 1250 is shown as 12%.
            m_OldAddRateLbl.text = CDataMgr.GetText(46317) + " " + mer.GetMercenaryAddCombatRate(mer.MercenaryID) / 100 + "%";

            //刷新新数据
            int MercenaryNextId = mercenaryData.GetData<int>(WDB_Mercenary_Rorm.Next);
            // Next of -1 means the top rank: the next-rank side repeats the current names, clears
            // the bonus labels, hides the block and the rate label, and UnLockTexUI(-1, -1, -1)
            // shows only the current portrait.
            if (MercenaryNextId != -1)
            {
                m_Block.SetActive(true);
                m_NewName.text = CDataMgr.Mercenary_Rorm.GetData<string>(MercenaryNextId, WDB_Mercenary_Rorm.MercenaryName);
                m_NewRank.text = CDataMgr.Mercenary_Rorm.GetData<string>(MercenaryNextId, WDB_Mercenary_Rorm.QualityDesc) + ":" + m_NewName.text;
                // The bonus figures come from the current rank's row, i.e. they are what upgrading
                // from this rank adds.
                m_NewLife.text = "+" + mercenaryData.GetData<int>(WDB_Mercenary_Rorm.num_0);
                m_NewMA.text = "+" + mercenaryData.GetData<int>(WDB_Mercenary_Rorm.num_1);
                m_NewMD.text = "+" + mercenaryData.GetData<int>(WDB_Mercenary_Rorm.num_2);
                m_NewAttack.text = "+" + mercenaryData.GetData<int>(WDB_Mercenary_Rorm.num_3);
                m_NewDefence.text = "+" + mercenaryData.GetData<int>(WDB_Mercenary_Rorm.num_4);

                //技能相关
                m_NextOpenSkill = CDataMgr.Mercenary_Rorm.GetData<int>(MercenaryNextId, WDB_Mercenary_Rorm.OpenSkill);
                UnLockTexUI(CDataMgr.Mercenary_Rorm.GetData<int>(MercenaryNextId, WDB_Mercenary_Rorm.Quality),
                    m_NextOpenSkill, CDataMgr.Mercenary_Rorm.GetData<int>(MercenaryNextId, WDB_Mercenary_Rorm.ID));

                m_NextAddRateLbl.text = CDataMgr.GetText(46311) + " " + mer.GetMercenaryAddCombatRate(MercenaryNextId) / 100 + "%";

            }
            else
            {
                m_NewName.text = m_OldName.text;
                m_NewRank.text = m_OldRank.text + ":" + m_NewName.text;
                m_NewLife.text = string.Empty;
                m_NewMA.text = string.Empty;
                m_NewMD.text = string.Empty;
                m_NewAttack.text = string.Empty;
                m_NewDefence.text = string.Empty;

                m_Block.SetActive(false);
                UnLockTexUI(-1, -1, -1);
                GameObjectOperator.SetGameObjectUnActive(m_NextAddRateLbl);
            }

            //刷新升级消耗
            int quality = mercenaryData.GetData<int>(WDB_Mercenary_Rorm.Quality);
            // Experience rows are keyed by quality and profession; the first matching row that is
            // either a StarLv -1 row or has the current star wins, so row order in the table
            // matters.
            int prefession = mercenaryData.GetData<int>(WDB_Mercenary_Rorm.Profession);

            int QualityLvCount = CDataMgr.Mercenary_QualityLv.GetRecordCount();
            for (int i = 0; i < QualityLvCount; i++)
            {
                WDBSheetLine QualityLvData = CDataMgr.Mercenary_QualityLv.GetDataByNumber(i);
                int QualityLv = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.QualityLv);
                int StarLv = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.StarLv);
                int ProfessionLv = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.Profession);
                if (quality == QualityLv && prefession == ProfessionLv)
                {
                    // StarLv -1 marks no further star step: no attribute is shown, and passing
                    // UpExp as both values draws a full bar.
                    if (StarLv == -1)
                    {
                        m_NextAttr.text = "-";
                        int nextExp = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.UpExp);
                        RefreshLevel(nextExp, nextExp);
                        break;
                    }
                    // For the current star, shows the attribute the next star grants and the
                    // mercenary's progress toward UpExp.
                    if (StarLv == nowStarNum)
                    {
                        int attrId = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.Effect);
                        string attrName = CDataMgr.GetPublicEffectString(attrId);
                        int attrNum = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.EffectNum);
                        m_NextAttr.text = attrName + "+" + attrNum;
                        int nextExp = QualityLvData.GetData<int>(WDB_Mercenary_QualityLv.UpExp);
                        RefreshLevel(mer.StarExp, nextExp);
                        break;
                    }
                }
            }

            // Cost rows match on quality and star only, not on profession.
            int QualityCostCount = CDataMgr.Mercenary_QualityCost.GetRecordCount();
            for (int j = 0; j < QualityCostCount; j++)
            {
                WDBSheetLine QualityCostData = CDataMgr.Mercenary_QualityCost.GetDataByNumber(j);
                int QualityLv = QualityCostData.GetData<int>(WDB_Mercenary_QualityCost.QualityLv);
                int StarLv = QualityCostData.GetData<int>(WDB_Mercenary_QualityCost.StarLv);

                if (quality == QualityLv)
                {
                    // A -1 star row means no cost: the item cell and both cost labels are cleared,
                    // and mCostItemId keeps its earlier value.
                    if (StarLv == -1)
                    {
                        m_CostItem.gameObject.SetActive(false);
                        m_CommonCost.text = string.Empty;
                        CostMoney.text = string.Empty;
                        break;
                    }
                    if (StarLv == nowStarNum)
                    {
                        m_CostItem.gameObject.SetActive(true);
                        int CostItemId = QualityCostData.GetData<int>(WDB_Mercenary_QualityCost.UseItemID);
                        mCostItemId = CostItemId;

                        int itemNum = 0;
                        // Adds up the quantity of every bag slot holding the item, since one item
                        // can be split across several stacks; empty slots are skipped.
                        CContainer bag = Client.Inventory.GetMainBag();
                        for (int i = 0; i < bag.GetCapability(); i++)
                        {
                            CItem curItem = bag.LookItem(i);

                            if (curItem == null)
                            {
                                continue;
                            }

                            if (curItem.GetID() == CostItemId)
                            {
                                itemNum += curItem.m_nQuantity;
                            }
                        }

                        m_CostItem.SetItemProto(CostItemId);
                        int CostItemNum = QualityCostData.GetData<int>(WDB_Mercenary_QualityCost.UseItemNum);
                        // The label reads required/owned, wrapped in one colour markup when there
                        // is enough and another when short, e.g. 5/12 or 5/3.
                        if (itemNum >= CostItemNum)
                        {
                            m_CommonCost.text = string.Format("[6fff21]{0:d}/{1:d}[-]", CostItemNum, itemNum);
                            mItemEnough = true;
                        }
                        else
                        {
                            mItemEnough = false;
                            m_CommonCost.text = string.Format("[ff1e1e]{0:d}/{1:d}[-]", CostItemNum, itemNum);
                        }

                        int costMoneyNum = QualityCostData.GetData<int>(WDB_Mercenary_QualityCost.Num);
                        string costString = CDataMgr.GetText(5208);
                        // Costs from 100000 up are divided by 10000 and placed into a localized
                        // format text, e.g. 250000 gives 25 and 123456 gives 12 after truncation;
                        // smaller costs print as they are.
                        if (costMoneyNum >= 100000)
                        {
                            int WNum = costMoneyNum / 10000;
                            CostMoney.text = string.Format(costString, WNum);
                        }
                        else
                        {
                            CostMoney.text = costMoneyNum.ToString();
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 展开解锁技能提示
    /// </summary>
    void ShowTips()
    {
        // Opens a two-line tip anchored to UnLockBtn: the skill's name, then a prefixed
        // description of its effect.
        if (m_NextOpenSkill != -1)
        {
            string skillName = CDataMgr.Skills.GetData<string>(m_NextOpenSkill, WDB_SkillTableField.Skill_Name);
            string skillEffect = string.Format("[0099ff]{0:s}[-]{1:s}", CDataMgr.GetText(EClientText.E_CT_7115), CDataMgr.Skills.GetData<string>(m_NextOpenSkill, WDB_SkillTableField.Desc));

            List<string> Desc;
            List<string> Name = new List<string>();
            Name.Add(skillName);
            Name.Add(skillEffect);
            Desc = Name;
            Client.DoOpenTextTips(Desc, null, UnLockBtn);
        }
    }

    /// <summary>
    /// 初始化雇佣军形象
    /// </summary>
    /// <param name="mercenaryId"></param>
    private void InitMercenaryAvatar(int mercenaryId)
    {
        // If no parent was assigned, looks one up by name in the scene; when none is found, no
        // portrait is built. MercenaryClubUI.InitMercenary receives the fields by ref so it can
        // create and assign the portrait and related objects here.
        if (m_AvatarParent == null)
        {
            m_AvatarParent = GameObject.Find("MercenaryAvatar_2");
        }

        if (m_AvatarParent != null)
        {
            MercenaryClubUI.InitMercenary(mercenaryId, ref m_AvatarParent, ref m_Texture, ref avatar, ref m_AvatarPrefab);
        }
    }

    /// <summary>
    /// 刷新经验条
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="next_exp"></param>
    public void RefreshLevel(long exp, int next_exp)
    {
        // Fills the bar as exp over next_exp, e.g. 30 of 120 gives 0.25. A zero target would
        // divide by zero, so it draws a full bar labelled 0/0 instead.
        if (next_exp != 0)
        {
            m_ExpBar.sliderValue = (float)exp / next_exp;
            m_ExpLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), exp, next_exp);
        }
        else
        {
            m_ExpBar.sliderValue = 1f;
            m_ExpLable.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1004), next_exp, next_exp);
        }
    }

    /// <summary>
    /// 普通升级按钮事件
    /// </summary>
    private void OnCommonUpdate()
    {
        // When RefreshUI found the cost item short, shows a notice and opens quick buy instead of
        // sending. Otherwise the button's collider is turned off to block repeat clicks, the
        // request goes out, and ReleaseBtn turns the collider back on after 0.5 seconds.
        if (mCostItemId != -1 && !mItemEnough)
        {
            Client.DoTishiCentreSimple(-201035, 1);
            ClientOperator.DoItemQuickBuyUI(mCostItemId);
            return;
        }
        m_CommonBtn.collider.enabled = false;
        CClientSendMessage.SendMercenaryUpQuality(0);
        StartCoroutine(ReleaseBtn(m_CommonBtn));
    }

    /// <summary>
    /// 刷新战斗属性
    /// </summary>
    private void RefreshMercenaryBattleAttr()
    {
    }

    /// <summary>
    /// 产生飘字
    /// </summary>
    private void CreateLbL(bool isCrt, long addExp)
    {
        // Spawns floating text for gained experience. It is instantiated at the bar's position,
        // shifted by (250, 30), then reparented under the bar's parent while keeping that local
        // position, scaled by 20, and handed to UpdateLbl to rise 80 units. A critical gain also
        // plays the crit effect, whose finish callback is EndCrt.
        Vector3 originalPos = m_ExpBar.transform.localPosition;
        GameObject LblPrefab = GameObject.Instantiate(PrefabLblUpdate, originalPos, Quaternion.identity) as GameObject;
        LblPrefab.transform.localPosition += new Vector3(250, 30, 0);

        originalPos = LblPrefab.transform.localPosition;
        Transform ItemObject = LblPrefab.transform;
        ItemObject.parent = m_ExpBar.transform.parent;
        ItemObject.localPosition = originalPos;
        ItemObject.localScale = 20f * Vector3.one;

        UpdateLbl scriptLabel = LblPrefab.GetComponent<UpdateLbl>();
        Vector3 startPos = new Vector3(originalPos.x, originalPos.y, originalPos.z);
        Vector3 endPos = new Vector3(startPos.x, startPos.y + 80, startPos.z);
        scriptLabel.Init(startPos, endPos);

        UILabel NumLbl = LblPrefab.GetComponent<UILabel>();
        if (isCrt == true)
        {
            GameObject prefab = AddPrefab("EndCrt", gameObject, CrtPrefab);
            CrtList.Add(prefab);
            NumLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12100), addExp);
        }
        else
        {
            NumLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12099), addExp);
        }
    }

    /// <summary>
    /// 按钮延时操作
    /// </summary>
    private IEnumerator ReleaseBtn(GameObject go)
    {
        // Runs on this component, so it stops if the object is deactivated or destroyed before the
        // half second passes.
        yield return new WaitForSeconds(0.5f);
        go.collider.enabled = true;
    }

    /// <summary>
    /// 添加回调Prefab(同一Prefab同一时间只能有一个)
    /// </summary>
    private GameObject AddPrefab(string callBackFunction, GameObject targetObj, GameObject prefab)
    {
        // The new object goes under the target's parent so it shares the target's local space. It
        // scales from 6 down to 1 and slides from the target position plus (100, 300) to the
        // target over 0.5 seconds. The scale tween gets OnShake as its wait callback with waitTime
        // 0.4, and the named method as its finish callback on this object.
        GameObject _prefab = NGUITools.AddChild(targetObj.transform.parent.gameObject, prefab);
        TweenScale tws = TweenScale.Begin(_prefab, 0.5f, Vector3.one);
        tws.method = UITweener.Method.Acceler;
        tws.from = new Vector3(6f, 6f, 6f);
        tws.eventReceiver = this.gameObject;
        tws.callWhenFinished = callBackFunction;
        tws.callWhenWait = "OnShake";
        tws.waitTime = 0.4f;

        Vector3 targetPos = targetObj.transform.localPosition;
        TweenPosition twp = TweenPosition.Begin(_prefab, 0.5f, targetPos);
        twp.method = UITweener.Method.Acceler;
        twp.from = targetPos + new Vector3(100f, 300f, 0f);

        return _prefab;
    }

    /// <summary>
    /// 震动
    /// </summary>
    private void OnShake()
    {
        // Ensures the drop sound's bundle is downloaded before OnShakeCallback loads and plays it.
        List<string> DownList;
        List<string> Item = new List<string>();
        Item.Add("Assets/Resources/Music/Summary/item_down.wav");
        DownList = Item;
        Client.Instance.BundleManager.DownLoadBundlesAndDependency(DownList, OnShakeCallback, null);
    }

    private void OnShakeCallback(object userData)
    {
        // The download may finish after this screen was destroyed; Unity's overloaded null
        // comparison catches that, and nothing is played.
        if (this == null || this.gameObject == null)
        {
            return;
        }
        UIShake shake = this.GetComponent<UIShake>();
        // Shakes and plays the sound only when a UIShake component is on this object.
        if (shake != null)
        {
            shake.Shake();

            AudioClip bMusic = Client.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/item_down.wav", string.Empty, true) as AudioClip;
            NGUITools.PlaySound(bMusic, Helper.GetMusicEffectVal());
        }
    }

    /// <summary>
    /// 结束暴击
    /// </summary>
    private void EndCrt()
    {
        // Started by name so the coroutine can be referred to by string.
        StartCoroutine("DestroyCrt");
    }

    /// <summary>
    /// 删除暴击Prefab
    /// </summary>
    /// <returns></returns>
    private IEnumerator DestroyCrt()
    {
        yield return new WaitForSeconds(0.3f);
        // Removes the oldest crit effect, pairing each finished tween with the effect created
        // first.
        if (CrtList.Count > 0)
        {
            GameObject.Destroy(CrtList[0]);
            CrtList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 升星
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="star"></param>
    private void MercenaryUpStar(int slot, int star)
    {
        // If the mercenary's stored Star already equals star, the screen just redraws. A changed
        // count animates a star onto slot star - 1, so star must be at least 1 and within m_Stars;
        // RefreshStar then writes the count after 0.25 seconds.
        Mercenary mer = Client.MercenaryMgr.GetMercenaryBySlotID(slot);

        if (mer != null)
        {
            if (mer.Star != star)
            {
                newStarNum = star;
                GameObject prefab = AddPrefab("EndStar", m_Stars[star - 1].gameObject, StarPrefab);
                StarList.Add(prefab);
                StartCoroutine("RefreshStar");
            }
            else
                RefreshUI();
        }
    }

    /// <summary>
    /// 升星终止时调用
    /// </summary>
    private void EndStar()
    {
        // Star effect objects are removed oldest first as each tween finishes.
        if (StarList.Count > 0)
        {
            GameObject.Destroy(StarList[0]);
            StarList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 刷新星级
    /// </summary>
    private IEnumerator RefreshStar()
    {
        yield return new WaitForSeconds(.25f);
        {
            // Writes the count to the mercenary RefreshUI last loaded, then asks the client to
            // refresh the mercenary list.
            mer.Star = newStarNum;
            Client.DoRefreshMercenaryList();
        }
    }

    /// <summary>
    /// 以baseSkill和quality为辨别解锁/刷新头像和技能
    /// </summary>
    /// <param name="quality">新品阶</param>
    /// <param name="m_openSkill">新技能号</param>
    /// <param name="QuoteMonsterID">头像阶</param>
    private void UnLockTexUI(int quality, int m_openSkill, int QuoteMonsterID)
    {
        // Three cases. No next rank shows the current portrait and hides the unlock button. A next
        // rank that opens a skill shows the current portrait, the unlock button and the skill icon
        // loaded from Textures/UI/SkillIcon. A next rank without a skill hides the button and
        // shows the portrait of the id passed in.
        if (quality != -1)//新品级不为-1
        {
            if (m_openSkill != -1)//新技能不为-1
            {
                UnLockBtn.SetActive(true);
                InitMercenaryAvatar(mer.MercenaryID);
                string path = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(m_openSkill, WDB_SkillTableField.Icon);
                UnLockTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, UnLockTex);
            }
            else
            {
                UnLockBtn.SetActive(false);
                InitMercenaryAvatar(QuoteMonsterID);
            }
        }
        else
        {
            InitMercenaryAvatar(mer.MercenaryID);
            UnLockBtn.SetActive(false);
        }
    }
    #endregion

}
