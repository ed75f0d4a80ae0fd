/*
 * Keeps one S2CFairy snapshot and exposes it: fairy entries are added or replaced, equipment is
 * attached, tree level and exp are read or written, and CFairy wrappers are built on demand.
 * SetFairyInfo must run first, because AddFairy, PutFairyEquipOn, Fairys and the tree properties
 * dereference mFairyInfo without a null check; IsInit reports whether it has run. Effect totals
 * merge every fairy's effects through EffectAndNum.CombineEffects.
 */
using System.Collections.Generic;
using net_protocol;

public class FairyManager
{
    S2CFairy mFairyInfo;

    public List<PBFairyRank> FairyRankList = new List<PBFairyRank>();
    public List<int> FairySkillList = new List<int>();

    /// <summary>
    /// Returns the index of the first match, or -1 when the id is absent.
    /// </summary>
    public int GetFairySkillPos(int fairyId)
    {
        for (int i = 0; i < FairySkillList.Count; i++)
        {
            if (FairySkillList[i] == fairyId)
            {
                return i;
            }
        }
        return -1;
    }

    public bool IsInit
    {
        get { return (mFairyInfo != null); }
    }

    public void SetFairyInfo(S2CFairy fairyInfo)
    {
        mFairyInfo = fairyInfo;
    }

    public void AddFairy(PBFairy fairy)
    {
        // Removing and reinserting at the same index keeps list order: fairy 7 at index 2 is
        // replaced at index 2, while an unseen id is appended.
        int replacePosition = -1;
        for (int i = 0; i < mFairyInfo.fairys.Count; i++)
        {
            if (mFairyInfo.fairys[i].fairy_id == fairy.fairy_id)
            {
                mFairyInfo.fairys.RemoveAt(i);
                replacePosition = i;
                break;
            }
        }

        if (replacePosition == -1)
        {
            mFairyInfo.fairys.Add(fairy);
        }
        else
        {
            mFairyInfo.fairys.Insert(replacePosition, fairy);
        }
    }

    /// <summary>
    /// If no fairy matches, nothing happens; an item already at the same pos is not removed.
    /// </summary>
    public void PutFairyEquipOn(PBFairyEquipPutOn equipOn)
    {
        for (int i = 0; i < mFairyInfo.fairys.Count; i++)
        {
            if (mFairyInfo.fairys[i].fairy_id == equipOn.fairy_id)
            {
                PBFairyEquipItem putOnEquip = new PBFairyEquipItem();
                putOnEquip.equip_id = equipOn.equip_id;
                putOnEquip.pos = equipOn.pos;

                mFairyInfo.fairys[i].equipItems.Add(putOnEquip);

                break;
            }
        }
    }

    public CFairy CallSettingSelectFairy
    {
        get;
        set;
    }

    public int CurrentTreeLevelId
    {
        get { return mFairyInfo.tree_index_id; }
        set { mFairyInfo.tree_index_id = value; }
    }
    public int CurrentTreeExp
    {
        get { return mFairyInfo.exp; }
        set { mFairyInfo.exp = value; }
    }

    public List<PBFairy> Fairys
    {
        get { return mFairyInfo.fairys; }
    }

    public int GetSkillId(int fairyId)
    {
        // Looks up through the Client singleton's FairyMgr, not necessarily this instance.
        CFairy fairy = Singleton<Client>.Instance.FairyMgr.GetFairy(fairyId);
        return fairy.CurStarSkillId;
    }

    /// <summary>
    /// Never returns null: an unknown id still yields a CFairy built from the id alone.
    /// </summary>
    public CFairy GetFairy(int fairyId)
    {
        for (int i = 0; i < Fairys.Count; i++)
        {
            if (Fairys[i].fairy_id == fairyId)
            {
                return new CFairy(Fairys[i]);
            }
        }
        return new CFairy(fairyId);
    }

    public PBFairyRank GetFairyRankInfo(int fairyId)
    {
        for (int i = 0; i < FairyRankList.Count; i++)
        {
            if (FairyRankList[i].fairy_id == fairyId)
            {
                return FairyRankList[i];
            }
        }

        // Unlike GetFairy, a missing id gives null, so callers must check.
        return null;
    }

    public List<EffectAndNum> GetAllFairyStarEffects()
    {
        // Starts empty, so with no fairies the result is an empty list.
        List<EffectAndNum> totalEffectList = new List<EffectAndNum>();

        for (int i = 0; i < Fairys.Count; i++)
        {
            EffectAndNum.CombineEffects(ref totalEffectList, new CFairy(Fairys[i]).AllStarEffects);
        }

        return totalEffectList;
    }

    public List<EffectAndNum> GetAllFairyLevelEffects()
    {
        List<EffectAndNum> totalEffectList = new List<EffectAndNum>();

        for (int i = 0; i < Fairys.Count; i++)
        {
            EffectAndNum.CombineEffects(ref totalEffectList, new CFairy(Fairys[i]).AllLevelEffects);
        }

        return totalEffectList;
    } 
}
