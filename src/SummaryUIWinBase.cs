/*
 * Shared base for the battle result windows. It turns the scene's award list into totals plus a
 * list of item rewards, then places those items one by one into the prize slots. Update forwards
 * to the overridable ShowSummaryWindow each frame, and the derived window overrides ActiveButton
 * and OnConfirmButtonClick. Items are added by an OnAddItem chain: each step is either animated
 * with a tween that calls back into OnAddItem and OnShake, or done immediately when isGotoResult
 * is set. When the items or slots run out, the buttons are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SummaryUIWinBase : MonoBehaviour
{
    /// <summary>
    /// 是否直接跳结果
    /// </summary>
    public bool isGotoResult = false;


    /// <summary>
    /// 战斗结束标题
    /// </summary>
    public UILabel TitleLabel;

    /// <summary>
    /// 奖励界面
    /// </summary>
    public GameObject PrizeWindow;
    /// <summary>
    /// 入场点
    /// </summary>
    public GameObject FirstShowInPrizeWindow;
    /// <summary>
    /// 确认按钮
    /// </summary>
    public GameObject ConfirmButton;

    /// <summary>
    /// 刷新按钮
    /// </summary>
    public GameObject RefreshButton;
    /// <summary>
    /// 奖励标题
    /// </summary>
    public GameObject PrizeTitleImage;

    /// <summary>
    /// 连击奖励组件
    /// </summary>
    public GameObject LevelContainer;

    /// <summary>
    /// 奖励道具模板
    /// </summary>
    public GameObject PrizeItemTemplate;

    /// <summary>
    /// 多倍领取
    /// </summary>
    public GameObject MultiAwardGet;


    /// <summary>
    /// 已添加的道具数量
    /// </summary>
    protected int mAddedItemNum = 0;
    /// <summary>
    /// 拉霸全部滚出，可以领取
    /// </summary>
    protected bool canMultiAwardGet = false;
    /// <summary>
    /// 奖励星星界面
    /// </summary>
    public List<GameObject> GiftStartEffectList = new List<GameObject>();

    /// <summary>
    /// 大于一个道具时，控制道具功能块的缩放
    /// </summary>
    public Vector3 PrizeItemScale = Vector3.one;

    /// <summary>
    /// 奖励道具列表
    /// </summary>
    protected List<SummaryUI.AwardItem> mAwardItemList = new List<SummaryUI.AwardItem>();

    /// <summary>
    /// Reads Client.CurrentScene.Award, which must not be null. The first pass gives each equipment
    /// award its own entry, kept apart by long id. The second pass sums the numeric types into
    /// AwardStruct and merges other items by id through HandleItemAward; types not listed are
    /// ignored. Example: two awards of one non-equipment item with counts 3 and 2 give one entry of
    /// 5, placed after all equipment entries.
    /// </summary>
    protected AwardStruct GetRoleAward()
    {
        // Cleared so that repeated calls do not duplicate entries.
        mAwardItemList.Clear();

        for (int index = 0; index < Client.CurrentScene.Award.Count; index++)
        {
            if (Client.CurrentScene.Award[index].type == (int)AwardType.AT_Item )
            {
                int itemId = (int)Client.CurrentScene.Award[index].param1;
                if (CDataMgr.IsEquip(itemId))
                {
                    SummaryUI.AwardItem item = new SummaryUI.AwardItem();
                    item.ItemId = itemId;
                    item.ItemLongId = Client.CurrentScene.Award[index].id;
                    item.Count = Client.CurrentScene.Award[index].param2;
                    mAwardItemList.Add(item);
                }
            }
        }

        AwardStruct result;

        result = new AwardStruct();
        for (int i = 0; i < Client.CurrentScene.Award.Count; i++)
        {
            net_protocol.PBAward award = Client.CurrentScene.Award[i];
            switch ((AwardType)award.type)
            {
                case AwardType.AT_Money:
                    {
                        result.Money += award.param1;
                        break;
                    }
                case AwardType.AT_EXP:
                    {
                        result.Exp += award.param1;
                        break;
                    }
                case AwardType.AT_Item:
                    {
                        HandleItemAward( award );
                        break;
                    }
                case AwardType.AT_Combo_EXP:
                    {
                        result.ComboExp += award.param1;
                        break;
                    }
                case AwardType.AT_EXTRA_EXP:
                    {
                        result.ExtraExp += award.param1;
                        break;
                    }
                case AwardType.AT_SceneThroughPoints:
                    {
                        result.Points += award.param1;
                        break;
                    }
                case AwardType.AT_Extra_SceneThroughPoints:
                    {
                        result.ExtraPoints += award.param1;
                        break;
                    }
                case AwardType.AT_Gang_Contribute:
                    {
                        result.GangContribute += award.param1;
                        break;
                    }
                case AwardType.AT_FAME:
                    {
                        result.Fame += award.param1;
                        break;
                    }
            }
        }
        return result;
    }

    /// <summary>
    /// Equipment is skipped here because GetRoleAward already listed it. Other items add their
    /// count to an existing entry with the same id, or get a new entry.
    /// </summary>
    protected void HandleItemAward(net_protocol.PBAward award)
    {
        int id = (int)award.param1;
        if (!CDataMgr.IsEquip(id))
        {
            bool bFind = false;
            for (int i = 0; i < mAwardItemList.Count; i++)
            {
                if (mAwardItemList[i].ItemId == id)
                {
                    mAwardItemList[i].Count += award.param2;
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                SummaryUI.AwardItem item = new SummaryUI.AwardItem();
                item.ItemId = id;
                item.ItemLongId = award.id;
                item.Count = award.param2;
                mAwardItemList.Add(item);
            }
        }
    }

    /// <summary>
    /// Per-type award totals, summed as long values.
    /// </summary>
    protected struct AwardStruct
    {
        public long Exp;
        public long Money;
        public long ComboExp;
        public long ExtraExp;
        public long Points;
        public long ExtraPoints;
        public long GangContribute;
        public long Fame;
    }

    

    /// <summary>
    /// Wires the confirm button and preloads the item sound that OnShake plays.
    /// </summary>
    private void Start()
    {
        Button.SetDelegateToButton( ConfirmButton, OnConfirmButtonClick );

        Client.Instance.BundleManager.DownLoadBundlesAndDependency(SummaryUI.ItemDownSoundPath, null, null);
    }

   

    private void Update()
    {
        ShowSummaryWindow();
    }

    protected virtual void ShowSummaryWindow()
    {

    }

    /// <summary>
    /// The base version shows only confirm; derived windows add further buttons.
    /// </summary>
    protected virtual void ActiveButton()
    {
        ConfirmButton.SetActive( true );
    }

    protected virtual void OnConfirmButtonClick()
    {
    }

    /// <summary>
    /// Adds the item at index mAddedItemNum under the parent of the matching effect slot. Animated:
    /// scale tweens from 6 to PrizeItemScale over 0.5 s, OnShake fires at 0.4 s, and OnAddItem runs
    /// again on finish, so the items chain. Skipped: the item gets a fixed 0.67 scale and a 0.01 s
    /// move, and the recursion below continues the chain.
    /// </summary>
    public void OnAddItem()
    {
        if( mAddedItemNum < mAwardItemList.Count && mAddedItemNum < GiftStartEffectList.Count )
        {
            GameObject item = NGUITools.AddChild(GiftStartEffectList[mAddedItemNum].transform.parent.gameObject, PrizeItemTemplate);
            if (!isGotoResult)
            {
                TweenScale tweenScale = TweenScale.Begin(item, 0.5f, PrizeItemScale);
                tweenScale.method = UITweener.Method.Acceler;
                tweenScale.from = new Vector3(6, 6, 6);
                tweenScale.eventReceiver = gameObject;
                tweenScale.callWhenFinished = "OnAddItem";
                tweenScale.callWhenWait = "OnShake";
                tweenScale.waitTime = 0.4f;
            }
            else
            {
                item.transform.localScale = new Vector3(0.67f, 0.67f, 1);
            }
            

            Vector3 tmpPos = GiftStartEffectList[mAddedItemNum].transform.localPosition;

            TweenPosition tweenPosition = TweenPosition.Begin(item, 0.5f, tmpPos);
            tweenPosition.method = UITweener.Method.Acceler;
            // Each item flies in from 100 to the right and 300 above its slot.
            tweenPosition.from = tmpPos + new Vector3(100, 300, 0);

            if (isGotoResult)
            {
                tweenPosition.duration = 0.01f;
            }
            CItemData itemData = new CItemData();
            itemData.Init(mAwardItemList[mAddedItemNum].ItemId, 1,  0, "", null);

            ItemCellData itemCell = item.GetComponent<ItemCellData>();
            itemCell.IsShowEquipInfo = false;

            // Equipment shows the actual bag item found by long id, cloned without its tips
            // button; if it is not found, the prototype data is shown.
            if (itemData.IsEquip())
            {
                CItem realItem = Client.Inventory.GetMainBag().GetLastItemByItemLongId(mAwardItemList[mAddedItemNum].ItemLongId);
                if (realItem != null)
                {
                    CItem allGetItem = realItem.Clone();
                    allGetItem.IsShowTipsButton = false;
                    itemCell.SetItemData(allGetItem);
                }
                else
                {
                    itemCell.SetItemData(itemData);
                }
            }
            else
            {
                itemCell.SetItemProto(itemData);
            }
            itemData.m_nQuantity=mAwardItemList[mAddedItemNum].Count;
            itemCell.SetItemCount();
            itemCell.SetItemQuality(itemData);
        }
        else
        {
            // Out of items or slots, so the buttons are shown.
            ActiveButton();
        }
        mAddedItemNum++;
        // mAddedItemNum - 1 is the index just handled. Example with 2 items and isGotoResult: adds
        // 0, shakes 0, adds 1, shakes 1. The third call shows the buttons, and the check then
        // fails, ending the recursion.
        if (isGotoResult && mAddedItemNum - 1 < mAwardItemList.Count && mAddedItemNum - 1 < GiftStartEffectList.Count)
        {
            OnShake();
            OnAddItem();
        }
    }

    protected virtual void OnPrizeWndMoveDone()
    {
        // Activity types show the multi-reward panel and allow buying; other types show the combo
        // level area and forbid it.
        ShowLevelArea();
    }
    private void ShowLevelArea()
    {
        if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY
            || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
        {
            if (LevelContainer != null)
            {
                LevelContainer.SetActive(false);
            }
            if (MultiAwardGet != null)
            {
                MultiAwardGet.SetActive(true);
                OnNumRollDone();
            }
            canMultiAwardGet = true;
        }
        else
        {
            if (LevelContainer != null)
            {
                LevelContainer.SetActive(true);
            }
            if (MultiAwardGet != null)
            {
                MultiAwardGet.SetActive(false);
            }
            canMultiAwardGet = false;
        }
    }
    public void OnNumRollDone()
    {
        // With no items, the buttons appear now. Otherwise the OnAddItem chain shows them once it
        // runs out.
        if (mAwardItemList.Count > 0)
        {
            PrizeTitleImage.SetActive(true);
        }
        else
        {
            PrizeTitleImage.SetActive(false);
            ActiveButton();
        }
    }
    
    private void OnShake()
    {
        // Runs only when a UIShake is attached. mAddedItemNum was already incremented for the
        // current item, so mAddedItemNum - 1 lights that item's slot effect. The sound plays at
        // the effect volume if the preloaded clip is available.
        UIShake shake = GetComponent<UIShake>();
        if (shake != null)
        {
            shake.Shake();
            GiftStartEffectList[mAddedItemNum - 1].SetActive(true);
            AudioClip ac = Client.Instance.BundleManager.GetAsset(SummaryUI.ItemDownSoundPath) as AudioClip;
            if (ac != null)
            {
                NGUITools.PlaySound(ac, Helper.GetMusicEffectVal());
            }
        }
    }
}
