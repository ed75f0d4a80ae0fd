/*
 * Keeps two activity lists: a catalogue built by Init from the CDataMgr.Activity table and sorted
 * with ActivityComparer, and the currently running activities received from the server as
 * net_protocol.PBActivity entries. SetActivityList replaces the running list and arms a one-shot
 * reminder that RemindActivity consumes on entering the main city, while AddRunActivity and
 * RemoveRunActivity adjust the list afterwards. HasRunActivity and RemindActivity join the two
 * lists by activity id through GetActivity, so Init must have run before they can find catalogue
 * entries. SetState updates one city player's state in Client.NetCityPlayerList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityManager
{
    /// <summary>
    /// Set by SetActivityList and cleared by RemindActivity, so the reminder fires once per
    /// received list.
    /// </summary>
    private bool mFirstEnterScene = false;
    public static Activity ActivityData = null;
    /// <summary>
    /// Default player level for opening the activity screen, read and written through OpenLevel.
    /// </summary>
    private int mOpenLevel = 9;
    /// <summary>
    /// Catalogue of Activity objects filled by Init and kept in ActivityComparer order; GetActivity
    /// scans it linearly.
    /// </summary>
    private ArrayList m_ActivityList = new ArrayList();

    private MonsterAttackCity mAttackCity = new MonsterAttackCity();
    /// <summary>
    /// Running activities from the server; SetActivityList swaps in the message's own list object.
    /// </summary>
    private List<net_protocol.PBActivity> mActivityList = new List<net_protocol.PBActivity>();

    public ActivityManager()
    {

    }

    /// <summary>  
    /// 活动界面开启所需前置玩家等级  
    /// </summary>  
    public int OpenLevel
    {
        get
        {
            return mOpenLevel;
        }
        set
        {
            mOpenLevel = value;
        }
    }

    /// <summary>  
    /// 活动列表  
    /// </summary>  
    public ArrayList ActivityList
    {
        get
        {
            return m_ActivityList;
        }
    }

    /// <summary>  
    /// 魔兽攻城  
    /// </summary>  
    public MonsterAttackCity AttackCity
    {
        get
        {
            return mAttackCity;
        }
        set
        {
            mAttackCity = value;
        }
    }

    /// <summary>  
    /// 设置活动内容  
    /// </summary>  
    public void SetActivityList(net_protocol.S2CActivity activitylist)
    {
        // Keeps the message's list itself, so later AddRunActivity and RemoveRunActivity calls
        // change that same list.
        mActivityList = activitylist.activity;
        mFirstEnterScene = true;
        for (int i = 0; i < mActivityList.Count; i++)
        {
            // Id 302 flags the siege as in progress on Client.ActivityMgr.AttackCity.
            if (mActivityList[i].activity_id == 302)
            {
                Client.ActivityMgr.AttackCity.BDoing = true;
                //设置活动已开启，主城不在显示魔族入侵活动的npc  
                Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
            }

            // Id 306 starts at once through Client.DoAcitivityStart; other ids are only stored.
            if (mActivityList[i].activity_id == 306)
            {
                Client.DoAcitivityStart(mActivityList[i].activity_id);
            }
        }
    }

    public void AddRunActivity(net_protocol.PBActivity activity)
    {
        // Duplicates are found by Contains on the message object, which compares with PBActivity's
        // Equals rather than by activity_id.
        if (!mActivityList.Contains(activity))
        {
            mActivityList.Add(activity);
        }
    }

    /// <summary>  
    /// 检查活动是否已经开启  
    /// </summary>  
    public bool HasRunActivity(int activityId)
    {
        bool ret = false;
        // Stops at the first entry with the id; the result is true only when the catalogue has
        // that activity and its Lv is at most the player's level. Example: Lv 30 with role level
        // 25 gives false even though the activity is running.
        for (int i = 0; i < mActivityList.Count; i++)
        {
            if (mActivityList[i].activity_id == activityId)
            {
                Activity activity = GetActivity(activityId);
                if (null != activity)
                {
                    if (activity.Lv <= Client.ClientRole.level)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
                break;
            }
        }
        return ret;
    }

    public int RunActivityCount()
    {
        // A null list counts as 0 running activities.
        if (null != mActivityList)
        {
            return mActivityList.Count;
        }
        return 0;
    }

    /// <summary>  
    /// 删除已经开启的活动  
    /// </summary>  
    public void RemoveRunActivity(net_protocol.PBActivity ac)
    {
        // Reads RunActivityCount on every pass, so the bound shrinks as entries are removed;
        // matching is by activity_id.
        for (int i = 0; i < RunActivityCount(); i++)
        {
            if (mActivityList[i].activity_id == ac.activity_id)
            {
                mActivityList.Remove(mActivityList[i]);
            }
        }
    }

    /// <summary>  
    /// 获取活动  
    /// </summary>  
    public Activity GetActivity(int activityid)
    {
        Activity retActivity = null;
        for (int i = 0; i < m_ActivityList.Count; i++)
        {
            Activity activity = m_ActivityList[i] as Activity;
            // Every entry is cast to Activity; the result is null when no id matches.
            if (activity.ID == activityid)
            {
                retActivity = activity;
                break;
            }
        }
        return retActivity;
    }

    /// <summary>  
    /// 选完角色进入主城提示正在开启的活动名字  
    /// </summary>  
    public void RemindActivity()
    {
        // Only the first call after SetActivityList shows reminders, and the flag is cleared even
        // when the list is null.
        if (mFirstEnterScene)
        {
            if (null != mActivityList)
            {
                for (int i = 0; i < mActivityList.Count; i++)
                {
                    net_protocol.PBActivity ac = mActivityList[i];
                    Activity activity = GetActivity(ac.activity_id);
                    if (null != activity)
                    {
                        // One centred notice, with the activity name put into the text template,
                        // is shown for each running activity found in the catalogue.
                        string text = CDataMgr.GetText(EClientText.E_CT_10009);
                        text = string.Format(text, activity.Name);
                        Client.DoPrettyTishiCentre(0, text, 2);
                    }
                }
            }
            mFirstEnterScene = false;
        }
    }

    /// <summary>  
    /// 设置玩家走动状态（魔族入侵）  
    /// </summary>  
    public void SetState(net_protocol.PlayerAttr attr)
    {
        // Only the first player with the matching role_id is updated; nothing changes if none
        // matches.
        for (int i = 0; i < Client.NetCityPlayerList.Count; i++)
        {
            if (Client.NetCityPlayerList[i].role_id == attr.role_id)
            {
                Client.NetCityPlayerList[i].state = attr.state;
                break;
            }
        }
    }

    public void Init()
    {
        // Rows that GetDataByNumber returns as null are skipped.
        for (int i = 0; i < CDataMgr.Activity.GetRecordCount(); i++)
        {
            WDBSheetLine record = CDataMgr.Activity.GetDataByNumber(i);
            if (record != null)
            {
                Activity act = new Activity();
                act.ID = (int)record.GetData(CActivityTableField.ID);
                act.Name = (string)record.GetData(CActivityTableField.Name);
                act.Sort = (int)record.GetData(CActivityTableField.sort);
                act.Desc = (string)record.GetData(CActivityTableField.Desc);
                act.LvExplanation = (string)record.GetData(CActivityTableField.LvExplanation);
                act.Lv = (int)record.GetData(CActivityTableField.Lv);
                act.time = (string)record.GetData(CActivityTableField.time);
                act.award = (string)record.GetData(CActivityTableField.award);
                act.Type = record.GetData<int>(CActivityTableField.Type);
                act.Show = record.GetData<int>(CActivityTableField.Show);
                act.Number = record.GetData<int>(CActivityTableField.Number);
                act.InterfaceType = record.GetData<int>(CActivityTableField.InterfaceType);
                act.InterfaceNum = record.GetData<string>(CActivityTableField.InterfaceNum);
                act.Day = record.GetData<string>(CActivityTableField.Day);
                act.Hour = record.GetData<string>(CActivityTableField.Hour);
                act.Minute = record.GetData<int>(CActivityTableField.Minute);
                act.Hour1 = record.GetData<string>(CActivityTableField.Hour1);
                act.Minute1 = record.GetData<int>(CActivityTableField.Minute1);
                act.icon = record.GetData<string>(CActivityTableField.Icon);
                act.ShowArea = record.GetData<int>(CActivityTableField.ShowArea);

                act.OpenDay = record.GetData<string>(CActivityTableField.OpenDay);
                // OpenDay "-1" gives ExpectToOpen, "0" gives WholeDayOpen when Hour is "-1" and
                // SpecificTimeOpen otherwise, and any other value gives SpecificDayOpen.
                if (act.OpenDay == "-1")
                {
                    act.EOpenType = Activity.EActivityOpenType.ExpectToOpen;
                }
                else if (act.OpenDay == "0")
                {
                    if (act.Hour.Equals("-1"))
                        act.EOpenType = Activity.EActivityOpenType.WholeDayOpen;
                    else
                        act.EOpenType = Activity.EActivityOpenType.SpecificTimeOpen;
                }
                else
                {
                    act.EOpenType = Activity.EActivityOpenType.SpecificDayOpen;
                }

                m_ActivityList.Add(act);
            }
        }

        // Sorting once after all rows are added gives ActivityList and RemindActivity the
        // comparer's order.
        ActivityComparer comparer = new ActivityComparer();
        m_ActivityList.Sort(comparer);        
    }

}
