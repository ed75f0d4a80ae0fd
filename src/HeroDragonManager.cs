/*
 * Keeps the client-side state of the dragon feature. The Send methods send empty request messages
 * to the server. The Do methods apply the server's replies to the Cur fields and effect lists,
 * then raise events so listeners can refresh. SendDragonEnterGet is answered through
 * DoDragonEnterResp, which sets the dragon ID, opened slot, experience and upgrade probability in
 * one step. Each event is raised only when it has subscribers.
 */
using System;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// 龙
/// </summary>
public class HeroDragonManager
{
    public delegate void OnDragonDotChange();

    public delegate void OnDragonEffectChange();

    public delegate void OnDragonUpgradeSuccess();

    public delegate void OnDragonUpdateBottom();

    public int CurDragonID;

    public int CurDragonDotId;

    public int CurDragonUpgradeExp;

    public int CurUpgradeProbability;

    /// <summary>
    /// Each lookup method below returns the value of the first entry whose effect_id matches, or 0
    /// when no entry matches.
    /// </summary>
    public List<PBEffect> BaseEffects = new List<PBEffect>();

    public List<PBEffect> PromoteEffects = new List<PBEffect>();

    //开启龙槽成功
    public event OnDragonDotChange DragonDotChange;

    public event OnDragonEffectChange DragonEffectChange;

    //升阶成功
    public event OnDragonUpgradeSuccess DragonUpgradeSuccess;

    public event OnDragonUpdateBottom DragonUpdateBottom;

    public int GetPromoteEffectNum(int effectId)
    {
        for (int i = 0; i < PromoteEffects.Count; i++)
        {
            if (PromoteEffects[i].effect_id == effectId)
            {
                return PromoteEffects[i].effect_value;
            }
        }
        return 0;
    }

    public int GetBaseEffectNum(int effectId)
    {
        for (int i = 0; i < BaseEffects.Count; i++)
        {
            if (BaseEffects[i].effect_id == effectId)
            {
                return BaseEffects[i].effect_value;
            }
        }
        return 0;
    }

    /// <summary>
    /// 发送开启龙槽
    /// </summary>
    public bool SendDragonOpen()
    {
        // When no slot is open yet (slot ID 0), slot 1 is the next to open. Otherwise the NextNum
        // column of the current slot row gives the next slot. A value of -1 means no slot is left.
        int id = 1;
        if (Client.DragonMgr.CurDragonDotId != 0)
        {
            id = (int)CDataMgr.Dragon.GetData(Client.DragonMgr.CurDragonDotId, WDB_Dragon.NextNum);
        }
        if (id == -1)
        {
            //龙槽已满
            Client.DoTishiCentreSimple(-201102, 1);
            // Returns true without sending anything, so callers cannot tell this case apart from a
            // successful send.
            return true;
        }

        int deplete = (int)CDataMgr.Dragon.GetData(id, WDB_Dragon.deplete);
        int level = (int)CDataMgr.Dragon.GetData(id, WDB_Dragon.Unlock);
        int dragonId = (int)CDataMgr.Dragon.GetData(id, WDB_Dragon.Type);
        // Checks the unlock level, the dragon stone cost and the dragon type, in that order, all
        // from the next slot's row. The first check that fails shows a message and returns false;
        // the cost check also opens quick-buy entry 2.
        if (level > Client.ClientRole.level)
        {
            Client.DoTishiCentreSimple(8017, 1);
            return false;
        }
        if (deplete > Client.ClientRole.dragon_stone)
        {
            Client.DoTishiCentreSimple(-201107, 1); //龙精石不足
            ClientOperator.DoCheckQuickBuyOpenByIndex(2);
            return false;
        }

        if (dragonId != CurDragonID)
        {
            //当前培养的龙与要开启的龙卵不一致
            Client.DoTishiCentreSimple(-201108, 1);
            return false;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_OPEN);
    }

    /// <summary>
    /// 修改龙经验
    /// </summary>
    public bool SendDragonAddExp()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_ADD_EXP);
    }

    /// <summary>
    /// 发送龙升师
    /// </summary>
    public bool SendDragonAdvance()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_ADVANCE);
    }

    /// <summary>
    /// 发送消耗钻石增加成功几率
    /// </summary>
    public bool SendAddDragonAdvanceProbability()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_ADVANCE_PROBABILITY);
    }

    /// <summary>
    /// 进入请求龙数据
    /// </summary>
    public bool SendDragonEnterGet()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DRAGON_GET);
    }

    /// <summary>
    /// 接受请求数据
    /// </summary>
    public void DoDragonEnterResp(S2CDragonData dragonData)
    {
        CurDragonID = dragonData.dragon_id;
        CurDragonDotId = dragonData.open_id;
        CurDragonUpgradeExp = dragonData.exp;
        CurUpgradeProbability = dragonData.pro;
        Client.DoDragonGetEve();
    }

    /// <summary>
    /// 接受开启龙槽消息
    /// </summary>
    public void DoDragonOpen(int dragonId)
    {
        CurDragonDotId = dragonId;
        if (DragonDotChange != null)
        {
            DragonDotChange();
        }
    }

    /// <summary>
    /// 接受龙等级改变
    /// </summary>
    public void DoDragonEffectChange(S2CDragonEffect dragonEffect)
    {
        // Replaces both lists with the reply's list objects instead of copying their entries.
        BaseEffects = dragonEffect.open;
        PromoteEffects = dragonEffect.quality;
        if (DragonEffectChange != null)
        {
            DragonEffectChange();
        }
    }

    /// <summary>
    /// 龙升级升阶
    /// </summary>
    public void DoDragonUpgradeSuccess(int success)
    {
        // Only a value of 1 counts as success. It advances CurDragonID to the Next column of its
        // DragonLevel row. Any other value shows a message and leaves the state unchanged.
        if (success == 1)
        {
            CurDragonID = (int)CDataMgr.DragonLevel.GetData(CurDragonID, WDB_DragonLevel.Next);
            if (DragonUpgradeSuccess != null)
            {
                DragonUpgradeSuccess();
            }
        }
        else
        {
            Client.DoTishiCentreSimple(7295, 1);
        }

    }

    /// <summary>
    /// 龙经验发生变化
    /// </summary>
    public void DoDragonExpChange(int exp)
    {
        // Changes to experience and to probability both raise DragonUpdateBottom, so one listener
        // refreshes for either change.
        CurDragonUpgradeExp = exp;
        if (DragonUpdateBottom != null)
        {
            DragonUpdateBottom();
        }
    }

    public void DoDragonAdvanceProability(int proability)
    {
        CurUpgradeProbability = proability;
        if (DragonUpdateBottom != null)
        {
            DragonUpdateBottom();
        }
    }
}
