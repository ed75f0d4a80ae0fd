/*
 * Shows the star-reward popup for one battle. Init records the battle id, map and full-star flag,
 * reads up to eight reward slots from the battle award table into AwardList and, when the table
 * exists, writes one label line per reward. The get button shows text 7032 when the battle is not
 * at full stars, text 7031 when ReadClientRoleBattleAwardInfo reports true, and otherwise calls
 * SendMsgToServer. When the client raises BattleStarAward, the popup shows a notice, tells the
 * battle map through GetedStarAward and deactivates itself. OnDisable then unsubscribes and
 * destroys the object, so each popup is used once.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStarAwardContorller : MonoBehaviour
{
    public struct Award
    {
        public int Type;
        public string StrValue;
        public int IntValue;
    }

    public UILabel AwardLable;
    public List<Award> AwardList = new List<Award>();

    private int mCurrentBattleID;
    private GameBattleMap mBattleMap;
    private bool mbFullStar;

    void Start()
    {
        Singleton<Client>.Instance.BattleStarAward += OnBattleStarAward;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.BattleStarAward -= OnBattleStarAward;
        if (mBattleMap != null)
        {
            mBattleMap = null;
        }

        if (null != AwardList)
        {
            AwardList.Clear();
            AwardList = null;
        }

        // Disabling ends the popup: the object is destroyed rather than kept for later reuse.
        Destroy(gameObject);
    }

    public void Init(int idx, GameBattleMap battleMap, bool bfull)
    {
        mCurrentBattleID = idx;
        mBattleMap = battleMap;
        mbFullStar = bfull;
        if (ReadWDBAward(mCurrentBattleID))
        {
            GetStarAward();
        }
    }

    private void OnBattleStarAward(int battleId, List<net_protocol.PBAward> awardList, string battle)
    {
        Client.DoTishiCentre(0, CDataMgr.GetText(7043), 1);
        // DontRequireReceiver keeps SendMessage from reporting an error when nothing on the map
        // handles GetedStarAward.
        mBattleMap.SendMessage("GetedStarAward", battleId, SendMessageOptions.DontRequireReceiver);
        // Deactivating triggers OnDisable, which unsubscribes and destroys this popup.
        gameObject.SetActive(false);
    }

    private void SendMsgToServer(int CurrentBattleIdx)
    {
    }

    void OnGetAwardBtn()
    {
        // The full-star check comes first; only a full-star battle goes on to the map's award
        // record.
        if (mbFullStar)
        {
            if (mBattleMap.ReadClientRoleBattleAwardInfo(mCurrentBattleID))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(7031), 2);
            }
            else
            {
                SendMsgToServer(mCurrentBattleID);
            }
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7032), 2);
        }
    }

    private void GetStarAward()
    {
        string text = string.Empty;
        foreach (Award a in AwardList)
        {
            if (a.Type == 3)
            {
                // Item rewards (type 3) keep the item id as text in StrValue, parsed with
                // int.Parse, and show the item name with IntValue as the count. Other types show
                // the type name with StrValue as the amount.
                text += (string)CDataMgr.Item.GetData(int.Parse(a.StrValue), CItemTableField.ItemName) + "  +" + a.IntValue.ToString() + "\n";
            }
            else
            {
                text += GetAwardTypeStr(a.Type) + "  +" + a.StrValue + "\n";
            }
        }
        AwardLable.text = text;
    }

    /// <summary>
    /// Reads slots 1 to 8 from row idx, using columns BType_n, B_n_1 and B_n_2; a type of -1 marks
    /// an empty slot and is skipped. Award is a struct, so adding the reused variable stores a copy
    /// and later slots do not overwrite earlier ones. Returns false only when the table is missing.
    /// </summary>
    private bool ReadWDBAward(int idx)
    {
        int count = 8;
        WDBData data = CDataMgr.BattleAward;
        if (data != null)
        {
            Award award = new Award();
            for (int i = 0; i < count; i++)
            {
                // {0:d} of i + 1 gives column names BType_1 through BType_8.
                award.Type = data.GetData<int>(idx, string.Format("BType_{0:d}", i + 1));
                award.StrValue = data.GetData<string>(idx, string.Format("B_{0:d}_1", i + 1));
                award.IntValue = data.GetData<int>(idx, string.Format("B_{0:d}_2", i + 1));
                if (award.Type != -1)
                {
                    AwardList.Add(award);
                }
            }
            return true;
        }
        return false;
    }

    // 奖励类型
    private string GetAwardTypeStr(int tp)
    {
        // Unlisted type numbers give an empty name, leaving just "  +amount" on the line.
        switch (tp)
        {
            case 1://GiftType_Silver:
                return CDataMgr.GetText(3003);
            case 2://GiftType_Gold:
                return CDataMgr.GetText(3004);
            case 3://GiftType_Item:
                return CDataMgr.GetText(7033);
            case 4://GiftType_Exp:
                return CDataMgr.GetText(3005);
            case 5://GiftType_Soulpoint:
                return CDataMgr.GetText(7042);
            case 6://GiftType_RoleExp:
                return CDataMgr.GetText(7006);
            case 7://GiftType_BindGold:
                return CDataMgr.GetText(6005);
            case 8://GiftType_FullServerExp:
                return  CDataMgr.GetText(43);
            default:
                return string.Empty;
        }
    }

}
