/*
 * Requests gang GvG reward data on enable and fills one BattleResultController row for each run of
 * records that share a time string, showing win and loss counts with their score. Scores come from
 * the arena award table, looked up by type and by role level or rank. Confirm sends the claim
 * request and closes the panel.
 */
using net_protocol;
using UnityEngine;

public class RewardGetUIController : MonoBehaviour
{
    public UILineFlowLayout mDrageObjParrent;
    public GameObject mCloneHost;
    public UILabel personRank;

    int winScore = 0;
    int faileScore = 0;
    int sumAdd=0;

    void OnEnable()
    {
        Singleton<Client>.Instance.GangGvGAwardGet += InitiateRewardData;
        
        CClientSendMessage.SendGangGvGRewardInfoGet();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangGvGAwardGet -= InitiateRewardData;
    }

    void InitiateRewardData(S2CGvGAward req)
    {
        GameObject go = null;
        BattleResultController item = null;
        int winTime = 0;
        int failTime = 0;
        string date = string.Empty;

        RefreshParameter();

        mDrageObjParrent.childrens.Clear();

        // A new row starts only when a record's time differs from the one before it, so times A,
        // A, B give two rows, and an A that comes back after B gets a third.
        for (int i = 0; i < req.item.Count; i++)
        {
            if (date != req.item[i].time)
            {
                //进行数值的初始化操作
                go = NGUITools.AddChild(mDrageObjParrent.gameObject, mCloneHost);
                mDrageObjParrent.AddChild(go, false);
                go.transform.localPosition = new Vector3(0, 0, -6);
                GameObjectOperator.SetGameObjectActive(go);
                item = go.GetComponent<BattleResultController>();
     
                winTime = 0;
                failTime = 0;

                // The row's counters and scores start again from zero.
                RefreshParameter();
            }

            date = req.item[i].time;

            if (req.item[i].win)
            {
                winTime++;
                winScore = GetGroupScore(WDB_ArenaAward.GangGvGWinType, Client.ClientRole.level); 
                sumAdd += winScore;
            }
            else
            {
                failTime++;
                faileScore = GetGroupScore(WDB_ArenaAward.GangGvGFailType, Client.ClientRole.level);
                sumAdd += faileScore;
            }

            // A label text is null, and so hidden, while its score is still 0, for example when no
            // win has been seen yet in this row. The sum label always gets null, so sumAdd is not
            // shown.
            string success = winScore == 0 ? null : string.Format(CDataMgr.GetText(47362), winTime, winScore);
            string fail = faileScore == 0 ? null : string.Format(CDataMgr.GetText(47363), failTime, faileScore);
            string sumAddStr = null;

            // The row is rewritten for each record, so the last record of a run leaves its final
            // counts.
            item.SetItemData(date, success, fail, sumAddStr);
        }

        mDrageObjParrent.RefreshNow(false);
        personRank.text = string.Format(CDataMgr.GetText(47366), GetGroupScore(WDB_ArenaAward.PersonalGradeType, req.rank));
    }
    /// <summary>
    /// 这一步用来每次行数据初始化
    /// </summary>
    void RefreshParameter()
    {
        winScore = 0;
        faileScore = 0;
        sumAdd = 0;
    }
    /// <summary>
    /// Returns the first Win_Param1 value, parsed as an int, of the first row whose type matches
    /// and whose Levelup to Leveldown range holds lvOrGrade, inclusive. For example, Levelup 10 and
    /// Leveldown 20 match 15. It returns 0 when no row matches or the text is not a number.
    /// </summary>
    protected int GetGroupScore(int type,int lvOrGrade)
    {
        int count = CDataMgr.ArenaAward.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            WDBSheetLine line =  CDataMgr.ArenaAward.GetDataByNumber(i);
            int groupType = line.GetData<int>(WDB_ArenaAward.Type);
            int maxlevel = line.GetData<int>(WDB_ArenaAward.Levelup);
            int minlevel = line.GetData<int>(WDB_ArenaAward.Leveldown);
            if (groupType == type && lvOrGrade >= maxlevel && lvOrGrade <= minlevel)
            {
                string str = line.GetData<string>(WDB_ArenaAward.Win_Param1[0]);
                int score;
                if (!int.TryParse(str, out score))
                {
                    return 0;
                }
                else
                {
                    return score;
                }
            }
        }
        return 0;
    }

    void OnComfironRewardGet()
    {
        CClientSendMessage.SendGangGvGRewardGet();
        OnClose();
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
