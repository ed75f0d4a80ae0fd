/*
 * Static helpers that guard paid actions. They check diamonds and either show a top-up prompt or
 * run a callback, check item counts with an optional quick-buy hint, look up and open quick-buy
 * entries, check whether an item is bound, and handle stamina purchases at a tiered cost. Most
 * outcomes arrive through MessageBox callbacks rather than return values, so the caller's action
 * runs later, or not at all if the box is dismissed.
 */
using UnityEngine;
using System;

public static class ClientOperator {
	
	/// <summary>
	/// Blue and red diamonds are counted together. On a shortfall, a two-button box offers the VIP
	/// UI and also destroys any object tagged ToolTips. Otherwise the callback runs at once, or
	/// only after a confirmation box when needConfirmIfOk is set.
	/// </summary>
	public static void CheckBlueAndRedDiamond(int diamondNeed, string whatTo, MessageBox.OnOK okCallBack, bool needConfirmIfOk = false) {
		int blueDiamond = Client.BlueDiamond;
	    int redDiamond = Client.RedDiamond;
		
		// The message is built before the check, so both branches share it: text 40200, then the
		// amount, then text 7006, then whatTo.
		string tempStr = CDataMgr.GetText(40200) + diamondNeed	//[您还差]{0}[钻石]
				+ CDataMgr.GetText(7006) + whatTo;
		MessageBox tempMB = new MessageBox();
		if (blueDiamond + redDiamond < diamondNeed)
		{
			//蓝钻不够
			tempStr = tempStr + "\n" + CDataMgr.GetText(40201);
			tempMB.Show(tempStr, null, delegate {
                Client.DoOpenVipUI();
                GameObject tips = GameObject.FindGameObjectWithTag("ToolTips");
                if (tips != null)
                {
                    GameObject.Destroy(tips);
                }
            }, 
					null,
					CDataMgr.GetText(8332), CDataMgr.GetText(5413) );
		}
		else 
		{
			//蓝钻足够
			if (needConfirmIfOk)
			{
				tempMB.Show(tempStr, null, okCallBack, null);
			}
			else
			{
				if (okCallBack != null) okCallBack();
			}
                
        }
	}
    
    /// <summary>
    /// Works like CheckBlueAndRedDiamond but counts red diamonds only, uses text 3073, and leaves
    /// tooltips alone on a shortfall.
    /// </summary>
    public static void CheckRedDiamond( int diamondNeed, string whatTo, MessageBox.OnOK okCallBack, bool needConfirmIfOk = false)
    {
        int redDiamond = Client.RedDiamond;

        string tempStr = CDataMgr.GetText(40200) + diamondNeed	//[您还差]{0}[钻石]
                + CDataMgr.GetText(3073) + whatTo;
        MessageBox tempMB = new MessageBox();
        if (redDiamond < diamondNeed)
        {
            //红钻不够
            tempStr = tempStr + "\n" + CDataMgr.GetText(40201);
            tempMB.Show(tempStr, null, delegate
            {
                Client.DoOpenVipUI();
            },
                    null,
                    CDataMgr.GetText(8332), CDataMgr.GetText(5413));
        }
        else
        {
            //红钻足够
            if (needConfirmIfOk)
            {
                tempMB.Show(tempStr, null, okCallBack, null);
            }
            else
            {
                if (okCallBack != null) okCallBack();
            }
        }
    }

    public static void CheckToShowPayUI(int diamondNeed, MessageBox.OnOK okCallBack, bool isRedDiamondOnly = false)
    {
        MessageBox tempMB = new MessageBox();

        int totalDiamond;
        if (isRedDiamondOnly)
        {
            totalDiamond = Client.RedDiamond;
        }
        else
        {
            totalDiamond = Client.BlueDiamond + Client.RedDiamond;
        }

        // On a shortfall only text 40201 is shown. When there are enough diamonds and the callback
        // is null, the call just logs.
        if (totalDiamond < diamondNeed)
        {
            string tempStr = CDataMgr.GetText(40201);

        	tempMB.Show(tempStr, null, delegate {
                             Client.DoOpenVipUI();
                         }, 
                               null,
                               CDataMgr.GetText(8332), CDataMgr.GetText(5413) );
        }
        else
        {
            if (okCallBack != null)
            {
                okCallBack();
            }
            else
            {
                LKDebug.Log("delegate is null");
            }
        }
    }
	
	/// <summary>
	/// check if the item is enough
	/// </summary>
	public static bool CheckItemIsEnough(int itemId, int needCount, bool showItemGainHint = false, CContainer customContanier = null)
	{
		if (customContanier == null)
        {
            // Without a container, the player's main bag is searched.
            customContanier = Client.Inventory.GetMainBag();
        }
        int haveCount = customContanier.GetItemCountByItemId(itemId);

        // A needCount of zero or less always passes.
        if (needCount <= haveCount)
        {
			return true;
        }
        if (showItemGainHint)
        {
            // The hint goes through the server's quick-buy open check rather than opening UI
            // directly.
            DoCheckQuickBuyOpenByItemId(itemId);
        }
		return false;
	}
	
	/// <summary>
	/// 向指定物品的商店快速购买对象
	/// </summary>
	public static void DoQuickBuyIndexBuyUI(int index)
	{
		// Nothing happens while QuickBuyUIController.count is above zero.
		if (QuickBuyUIController.count > 0)
		{
			return;
		}
		UIViewController mUIVC = GameObject.FindObjectOfType<UIViewController>();
		if (mUIVC != null)
		{
			GameObject go = NGUITools.AddChildByPath("HeroQuickBuy/QuickBuyUI", mUIVC.gameObject);
			Vector3 pos = go.gameObject.transform.localPosition;
			// The panel is placed at a fixed local z of -35 and y of 30.
			pos.z = -35;
            pos.y = 30;
            go.gameObject.transform.localPosition = pos;
			go.GetComponent<QuickBuyUIController>().SetSaleIndex(index);
		}
	}
	
	/// <summary>
	/// 按物品ID商店快速购买对象
	/// </summary>
	public static void DoItemQuickBuyUI(int itemId)
	{
		DoCheckQuickBuyOpenByItemId(itemId);
	}
	
	public static void DoItemGetTips(int index)
	{
		Client.DoTishiCentre(0, CDataMgr.QuickBuy.GetData<string>(index , WDB_QuickBuy.Desc_1),1);
	}
	
	/// <summary>
	/// 按物品ID检查对应的快速获产开关
	/// </summary>
	public static void DoCheckQuickBuyOpenByItemId(int itemId)
	{
		int index = GetQuickBuyIndexByItemId(itemId);
		if (index < 0)
		{
			return;
		}
		DoCheckQuickBuyOpenByIndex(index);
	}
	
	public static int GetQuickBuyIndexByItemId(int itemId)
	{
		// The scan is linear and the first row whose ItemId matches wins. It returns that row's ID
		// column, not the row number, and -1 when no row matches.
		int count = CDataMgr.QuickBuy.GetRecordCount();
		for (int i = 0; i < count; i++)
		{
			int tempItemId = CDataMgr.QuickBuy.GetDataByNumber<int>(i, WDB_QuickBuy.ItemId);
			if (tempItemId == itemId)
			{
				return CDataMgr.QuickBuy.GetDataByNumber<int>(i, WDB_QuickBuy.ID);
			}
		}
		return -1;
	}
	
	/// <summary>
	/// 检查指定ID的商城物品是否开启，如未开启则显示提示
	/// </summary>
	public static void DoCheckQuickBuyOpenByIndex(int index)
	{
		CClientSendMessage.SendCheckQuickBuyOpen(index);
	}

    /// <summary>
    /// 统一处理钻石获取相关tips
    /// </summary>
    public static void ShowItemGainHint(int itemId, int howMuchNeed, MessageBox.OnOK diamondGainCallBack = null)
    {
        Client.DoShowItemGainHint(itemId, howMuchNeed, diamondGainCallBack);
    }

	/// <summary>
	/// 统一处理钻石获取相关tips，通过Function表
	/// </summary>
	public static void ShowItemGainHintByFunctionId(int functionId, int howMuchNeed)
	{
        string what = (string)CDataMgr.ItemFunction.GetData(functionId, WDB_ItemFunction.Gain);
        // An empty Gain value or "-1" means the function has no gain hint.
        if (string.IsNullOrEmpty(what) || what.Equals("-1"))
		{
			return;
		}
        Client.DoShowFunctionGainHint(functionId, howMuchNeed);
	}

    /// <summary>
    /// 检查所选物品是否绑定，如未绑定则弹出提示。
    /// </summary>
    /// <param name="item">物品</param>
    /// <param name="okCallback">如果已经绑定，调用此回调</param>
    /// <param name="msgTextId">消息提示Text</param>
    /// <returns>如果是绑定物品则返回true</returns>
    public static bool CheckIfItemIsBind(CItem item, ToolTipButtonCallback okCallback, int msgTextId, MessageBox.OnCancel cancleCb = null)
    {
        // Bound items return true with no box. For unbound items, a box appears only when
        // okCallback is given, and the result is false either way.
        if (item.m_bBind)
            return true;

        string text = CDataMgr.GetText(msgTextId);
        if (okCallback != null)
        {
            MessageBox.JustShow(text, () => {
                okCallback(item);
            }, cancleCb);
        }
        return false;
    }
    /// <summary>
    /// Remembers the last IfTipForNotEnough value, so a call with IsGetLastTipSet true reuses it.
    /// </summary>
    static bool mLastTipsSet4Stamina = true;
    public static void BuyStamina(bool IfTipForNotEnough = true, bool IsGetLastTipSet = false)
    {
        if (!IsGetLastTipSet)
        {
            mLastTipsSet4Stamina = IfTipForNotEnough;
        }

        MessageBox mb = new MessageBox();
        if (Client.VipMgr.CanBuySinew())
        {
            int cost = GetBuyStaminaCost();
            string txt = string.Empty;
            if (mLastTipsSet4Stamina)
            {
                txt = CDataMgr.GetText(45108) + "\n";
            }
            // The cost is fixed when the box is shown; the text ends with the current stamina.
            txt = txt + String.Format(CDataMgr.GetText(EClientText.E_CT_313), cost.ToString())+"\n"+CDataMgr.GetText(47210)+Client.ClientRole.stamina;//减去{0}钻石就可以购买本次
            mb.Show(txt, null, delegate
            {
                // The confirm action rechecks at click time. Full stamina shows a tip, and too few
                // coins opens the pay prompt with no callback.
                if (Client.ClientRole.stamina >= CPlayerConfig.MaxStamina)
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(-25202), 2);
                    return;
                }
                if (Client.ClientRole.coin < cost)
                {
                    ClientOperator.CheckToShowPayUI(cost, null);
                    return;
                }

                CClientSendMessage.SendBuyStamina();

            }, null);
        }
        else
        {
            mb.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_49));//今日购买已达上限,提升VIP等级,可以增加购买次数
        }	
    }

    /// <summary>
    /// 购买体力的花费
    /// </summary>
    private static int GetBuyStaminaCost()
    {
        int cost = 0;
        // tHas is today's purchase count plus one. For example, after 4 purchases the fifth costs
        // 40 and the twenty-first costs 200. Values of zero or less cost 0.
        int tHas = Client.QueryDayCountByType(DayCountEnum.DC_STAMINA_BUY) + 1;
        if (tHas > 0 && tHas <= 4)
        {
            cost = 20;
        }
        else if (tHas >= 5 && tHas <= 8)
        {
            cost = 40;
        }
        else if (tHas >= 9 && tHas <= 20)
        {
            cost = 80;
        }
        else if (tHas > 20)
        {
            cost = 200;
        }
        return cost;
    }
}
