/*
 * Runs a card-flip reward screen. On Awake it subscribes to the client's two card-award events and
 * asks for the full award set. When that set arrives, every card shows its award, and the
 * free-pick count, cost row and combo level are stored. OnTurnBackAllCard removes those award
 * objects, and OnAllCardAvailable labels each closed card as free, locked by VIP or combo grade,
 * or priced. Clicking a card checks the shared pending price and then sends the open request. The
 * single-card reply flips that card, plays an effect and adds its award back after two timed
 * delays. Each card's collider doubles as its still-closed flag.
 */
using net_protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SummaryEncourageUI : MonoBehaviour
{
    /// <summary>
    /// Order must match the server's award list and the container's FlipCardList, since the same
    /// index addresses all three.
    /// </summary>
    public List<UISummaryEncourageCard> CardList = new List<UISummaryEncourageCard>();
    public GameObject CardContainer;
    public GameObject LiziEffectTemplate;
    public GameObject AwardTemplate;
    public float AddAwardAfterEffectTime;

    public UILabel SpecialHintLabel;

    /// <summary>
    /// Price of the next open, shared by all cards. RefreshCardDescription rewrites it and
    /// OnOpenCard reads it. Undefined means the request is sent without a currency check.
    /// </summary>
    private DiamondCost mDiamondCost = new DiamondCost();

    private int mDocId;
    /// <summary>
    /// One-based pick number (used_count + 1) that selects which column suffix of the CardCost row
    /// is read.
    /// </summary>
    private int mChargeTimesIndex;
    private int mLeftFreeTimes;
    private int mTotalFreeTimes;

    private int mComboLevel;
    /// <summary>
    /// Holds one slot per card, filled with nulls in Awake so AddAwardPrefab can store by index.
    /// </summary>
    private List<GameObject> mAwardGoList = new List<GameObject>();

    public UISummaryEncourageContainer EncourageContainer;


    private void OnGetAllOpenCardAward(S2CCardAwardShow msg)
    {

        List<PBAward> awards = msg.awards;
        // A mismatch logs and returns before the container is shown, so no card gets an award and
        // the stored counts keep their old values.
        if (CardList.Count != awards.Count)
        {
            LKDebug.LogError("The count is not equal between open card's UI and awards from server!");
            return;
        }

        //must be opened after get awards from server
        //to avoid repeated activate of the card container
        CardContainer.SetActive(true);

        for (int index = 0; index < CardList.Count; ++index)
        {
            AddAward(index, awards[ index ]);
        }

        // The free picks left are also taken as the total here; later single-card replies update
        // only mLeftFreeTimes.
        mTotalFreeTimes = mLeftFreeTimes = msg.free_times;
        mDocId = msg.cost_id;
        mChargeTimesIndex = msg.used_count + 1;
        mComboLevel = msg.combo_level;

        // Only push-tower and balance-tower runs of the PVE_MORE scene show the special hint, and
        // only while at least one free pick exists.
        if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE_MORE)
        {
            if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_PUSH_TOWER || 
                Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
            {
                //push tower
                if (mTotalFreeTimes > 0)
                {
                    SpecialHintLabel.gameObject.SetActive(true);
                    SpecialHintLabel.text = CDataMgr.GetText(46401);
                }
            }
        }
    }

    private void OnGetCardAward(S2CCardAward cardAward)
    {
        AwardData data;
        data.Index = cardAward.index;
        data.Award = cardAward.award;

        // Turning off the collider blocks another click and marks the card as opened, so
        // RefreshCardDescription skips it.
        CardList[ data.Index ].GetComponent<Collider>().enabled = false;

        CardList[ data.Index ].DescriptionContainer.SetActive(false);

        ShowAward(data);

        // These counts come from the reply, so the next refresh prices the following pick. For
        // example, used_count 2 sets the index to 3 and reads the "_3" columns.
        mLeftFreeTimes = cardAward.free_times;
        mChargeTimesIndex = cardAward.used_count + 1;
        RefreshCardDescription();
    }

    private void AddAward(int index, PBAward award)
    {
        // For items, param1 is the item id, param2 the count and id the long id. Other types pass
        // their type and use param1 as the shown number.
        switch ((AwardType)award.type)
        {
            case AwardType.AT_Item:
                AddItem(index, (int)award.param1, award.param2, award.id);
                break;
            default:
                AddProto(index, award.type, (int)award.param1);
                break;
        }
    }

    private void AddProto(int index, int type, int num)
    {
        GameObject awardGo = AddAwardPrefab(index);
        ItemCellImageData imageData = awardGo.GetComponentInChildren<ItemCellImageData>();
        // The icon is looked up by award type, so every non-item reward of one type shares an
        // icon.
        string iconStr = CDataMgr.PokerRewardIcon.GetData<string>(type, WDB_RewardIconAndName.Icon);
        imageData.SetImageData(iconStr);
        ItemCellProto proto = awardGo.GetComponent<ItemCellProto>();
        proto.SetItemCount(num);
        proto.GetComponentInChildren<UILabel>().text = Helper.GetBagItemNum(num);
        // The click handler captures num and type, so the tooltip shows this award's amount.
        Button.SetDelegateToButton(awardGo, delegate()
        {
            MakeTips(awardGo, num.ToString(), type);
        });
    }

    private void MakeTips(GameObject go, string param, int type)
    {
        string text = XMLContent.GetXmlContent(type, param);
        Client.DoLoginAwardToolTips(XMLContent.MakeXMLLast(text), go.transform.position, 0);
    }
    private void AddItem(int index, int itemid, int itemcount, long itemLongId)
    {
        //judge whether it's equip?
        GameObject awardGo = AddAwardPrefab(index);
        CItemData data = new CItemData();
        // Built from the table id alone with a count of 1; the real count is set on the cell
        // afterwards.
        data.Init(itemid, 1, 0, string.Empty, null);

        ItemCellData cellData = awardGo.GetComponent<ItemCellData>();
        cellData.IsShowEquipInfo = false;
        // Equipment shows the bag's item with this long id and falls back to the table-built data
        // when the bag has none. Other items show only their prototype.
        if (data.IsEquip())
        {
            CItem item = Client.Inventory.GetMainBag().GetLastItemByItemLongId(itemLongId);
            if (item != null)
            {
                CItem leftItem = item.Clone();
                leftItem.IsShowTipsButton = false;
                cellData.SetItemData(leftItem);
            }
            else
            {
                cellData.SetItemData(data);
            }
        }
        else
        {
            cellData.SetItemProto(data);
        }

        cellData.SetItemCount(itemcount);
        cellData.SetItemQuality(data);
    }

    private void RefreshCardDescription()
    {
        // Every closed card gets the same text and price, because mChargeTimesIndex does not
        // depend on the card. The last card processed leaves its price in mDiamondCost.
        for (int index = 0; index < CardList.Count; ++index)
        {
            UISummaryEncourageCard card = CardList[ index ];
            if (!card.gameObject.GetComponent<Collider>().enabled)
            {
                continue;
            }

            card.DescriptionContainer.SetActive(true);

            // While free picks remain, the card reads free and the price type is cleared; the hint
            // and cost labels are left as they were.
            if (mLeftFreeTimes > 0)
            {
                card.FreeLabel.gameObject.SetActive(true);
                card.FreeLabel.text = CDataMgr.GetText(46315);
                mDiamondCost.DiamondType = DiamondType.Undefined;
            }
            else if (mChargeTimesIndex > 0 && mChargeTimesIndex <= CardList.Count)
            {
                // Example: an mChargeTimesIndex of 2 reads VipClass_2, ComboLevel_2, Num_2 and
                // CostType_2 from row mDocId.
                string costStr = "VipClass_" + mChargeTimesIndex;
                int vipLevel = CDataMgr.CardCost.GetData<int>(mDocId, costStr);
                costStr = "ComboLevel_" + mChargeTimesIndex;
                int comboLevel = CDataMgr.CardCost.GetData<int>(mDocId, costStr);

                // A VIP requirement wins over a combo requirement for the hint. A combo value that
                // matches none of A, S or SS formats an empty grade.
                if (vipLevel > 0)
                {
                    card.HintLabel.gameObject.SetActive(true);
                    card.HintLabel.text = string.Format(CDataMgr.GetText(46314), vipLevel);
                }
                else if(comboLevel >0)
                {
                    card.HintLabel.gameObject.SetActive(true);
                    string comboGrade = string.Empty;
                    if ((int)ComboGradeType.ComboGrade_A == comboLevel)
                    {
                        comboGrade = "A";
                    }
                    else if ((int)ComboGradeType.ComboGrade_S == comboLevel)
                    {
                        comboGrade = "S";
                    }
                    else if ((int)ComboGradeType.ComboGrade_SS == comboLevel)
                    {
                        comboGrade = "SS";
                    }
                    card.HintLabel.text = string.Format(CDataMgr.GetText(46316), comboGrade);
                }
                else 
                {
                     card.HintLabel.gameObject.SetActive(false);
                }

                // A card unlocked by VIP level or combo grade skips the price and moves on to the
                // next card. The cost is set to Undefined, so the next open sends with no charge
                // check.
                if ( (vipLevel>0 && Client.VipMgr.Vip.Level >= vipLevel) || (comboLevel > 0 && mComboLevel >= comboLevel) )
                {
                    card.FreeLabel.gameObject.SetActive(true);
                    card.CostLabel.gameObject.SetActive(false);
                    card.DiamondSprite.gameObject.SetActive(false);
                    mDiamondCost.DiamondType = DiamondType.Undefined;
                    continue;
                }
                else
                {
                    card.FreeLabel.gameObject.SetActive(false);
                    card.CostLabel.gameObject.SetActive(true);
                }

                costStr = "Num_" + mChargeTimesIndex;
                int cost = CDataMgr.CardCost.GetData<int>(mDocId, costStr);
                card.CostLabel.text = string.Format(CDataMgr.GetText(46313), cost);
                mDiamondCost.CostCount = cost;

                costStr = "CostType_" + mChargeTimesIndex;
                int type = CDataMgr.CardCost.GetData<int>(mDocId, costStr);
                // Cost types at or above BlueDiamond show a diamond sprite. Lower types hide it
                // and clear the price type, so the open is sent directly.
                if (type >= (int)MoneyCostType.BlueDiamond)
                {
                    card.DiamondSprite.gameObject.SetActive(true);
                    if ((int)MoneyCostType.BlueDiamond == type)
                    {
                        card.DiamondSprite.spriteName = "diamond";
                        mDiamondCost.DiamondType = DiamondType.BlueDiamond;
                    }
                    else if ((int)MoneyCostType.RedDiamond == type)
                    {
                        card.DiamondSprite.spriteName = "diamond_red";
                        mDiamondCost.DiamondType = DiamondType.RedDiamond;
                    }
                }
                else
                {
                    card.DiamondSprite.gameObject.SetActive(false);
                    mDiamondCost.DiamondType = DiamondType.Undefined;
                }
            }
            else
            {
                card.FreeLabel.gameObject.SetActive(false);
                card.CostLabel.gameObject.SetActive(false);
                card.DiamondSprite.gameObject.SetActive(false);
                card.HintLabel.gameObject.SetActive(false);
            }
        }
    }



    private void OnOpenCard(GameObject go)
    {
        // The loop leaves index at the clicked card's position, and the callbacks below capture
        // it.
        int index = 0;
        for (; index < CardList.Count; ++index)
        {
            if (CardList[ index ].gameObject == go)
            {
                break;
            }
        }

        // Blue diamonds go through CheckBlueAndRedDiamond and red diamonds through
        // CheckRedDiamond, each given the send as its callback. With no price type, the request
        // goes out at once.
        if (DiamondType.BlueDiamond == mDiamondCost.DiamondType)
        {
            ClientOperator.CheckBlueAndRedDiamond(mDiamondCost.CostCount, string.Empty, ()
                =>
            {
                CClientSendMessage.SendOpenCardGetAward(index);
            }, false);

        }
        else if (DiamondType.RedDiamond == mDiamondCost.DiamondType)
        {
            ClientOperator.CheckRedDiamond(mDiamondCost.CostCount, string.Empty, () =>
            {
                CClientSendMessage.SendOpenCardGetAward(index);
            }, false);
        }
        else
        {
            CClientSendMessage.SendOpenCardGetAward(index);
        }
    }

    private void OnTurnBackAllCard()
    {
        // Entries are nulled rather than removed, so the list keeps one slot per card for later
        // AddAwardPrefab calls.
        for (int i = 0; i < mAwardGoList.Count; i++)
        {
            Destroy(mAwardGoList[ i ]);
            mAwardGoList[ i ] = null;
        }
    }

    private void OnAllCardAvailable()
    {
        RefreshCardDescription();
    }

    private void ShowAward(AwardData awardData)
    {
        EncourageContainer.FlipCardList[ awardData.Index ].TargetGo = null;
        EncourageContainer.FlipCardList[ awardData.Index ].TurnFront();

        // Started by name, which passes a single object, so the AwardData struct is boxed here and
        // cast back inside.
        StartCoroutine("PlayEffect", awardData);
    }

    IEnumerator PlayEffect(object data)
    {
        AwardData awardData = (AwardData)data;
        int index = awardData.Index;
        // The effect waits for this card's TurnTime, and the award appears AddAwardAfterEffectTime
        // later. For example, 0.4 and 0.6 put it on screen 1.0 s after ShowAward.
        yield return new WaitForSeconds(EncourageContainer.FlipCardList[ index ].TurnTime);

        //play effect
        GameObject go = GameObjectOperator.AddChild(CardList[ index ].gameObject, LiziEffectTemplate);
        Vector3 pos = Vector3.zero;
        pos.y = 19;
        pos.z = -2;
        go.transform.localPosition = pos;
        Vector3 scale = Vector3.one;
        scale.x = scale.y = 54.0f;
        go.transform.localScale = scale;

        StartCoroutine("CheckShowAward", data);
    }

    IEnumerator CheckShowAward(object data)
    {
        yield return new WaitForSeconds(AddAwardAfterEffectTime);
        AwardData awardData = (AwardData)data;
        AddAward(awardData.Index, awardData.Award);
    }


    private GameObject AddAwardPrefab(int index)
    {
        GameObject go = GameObjectOperator.AddChild(CardList[ index ].gameObject, AwardTemplate);

        Vector3 pos = Vector3.zero;
        pos.x = 0.5f;
        pos.y = 20;
        go.transform.localPosition = pos;

        // Stores by index, so mAwardGoList must already hold a slot for this card, as Awake
        // provides.
        mAwardGoList[ index ] = go;
        return go;
    }

    private void OnExit()
    {
        // Only push-tower and balance-tower runs of PVE_MORE and PvP competition load a scene
        // here; other scene types do nothing.
        if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE_MORE)
        {
            if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_PUSH_TOWER)
            {
                //push tower
                Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_MORE_PUSH_TOWER;
                Singleton<Client>.Instance.AsyncLoadLevel("PushTowerUIScene", EClientState.E_CS_PushTower);
            }
            if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
            {
                Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_BALANCE_TOWER;
                Singleton<Client>.Instance.AsyncLoadLevel("BalanceTowerUIScene", EClientState.E_CS_BalanceTower);
            }
        }
        else if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVP)
        {
            if (Client.CurrentScene.PvpType == (int)EPvPType.Competition)
            {
                CClientSendMessage.SendPvpQuit();
                Singleton<Client>.Instance.AsyncLoadLevel("PvPUI", EClientState.E_CS_PVPUI);
            }
        }
    }

    void Awake()
    {
        // Slots are created before the award request goes out, so the reply finds one per card.
        for (int i = 0; i < CardList.Count; i++)
        {
            mAwardGoList.Add(null);
        }

        // Handlers are attached before the request is sent, so the reply has a receiver.
        Singleton<Client>.Instance.OpenCardGetAward += OnGetCardAward;
        Singleton<Client>.Instance.OpenCardGetAllAward += OnGetAllOpenCardAward;
        CClientSendMessage.SendOpenCardGetAllAward();
    }

    private struct AwardData
    {
        public int Index;
        public PBAward Award;
    }

    private enum DiamondType
    {
        Undefined = 0,
        BlueDiamond,
        RedDiamond
    }

    /// <summary>
    /// A value type held in a field, so assignments to mDiamondCost.DiamondType change the stored
    /// price directly.
    /// </summary>
    private struct DiamondCost
    {
        public DiamondType DiamondType;
        public int CostCount;
    }

    void OnDestroy()
    {
        // Detaching stops the client singleton from calling into this destroyed component.
        Singleton<Client>.Instance.OpenCardGetAward -= OnGetCardAward;
        Singleton<Client>.Instance.OpenCardGetAllAward -= OnGetAllOpenCardAward;
    }
}
