/*
 * Decides whether an activity should be offered to the player as currently available. For ids
 * other than 201 and 204, a daily activity quest with the same ID decides first: the activity is
 * shown while that quest is not done. Otherwise the activity is looked up in the activity manager
 * and checked against a rule for its kind. Many rules combine Show == 1, role level at least the
 * activity's Lv and a remaining daily count above zero, and some also require the activity to be
 * running. An unknown activity, an unmatched kind or a failed rule all give false.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityHelper {
	public static bool isShowActivity(int id) {
		// The quest list is read fresh on every call, so the answer follows the quest manager's
		// current state.
		List<DailyActivityQuest> tempList = Client.QuestMgr.DailyActivityQuest;

		// Ids 201 and 204 skip the quest lookup. For other ids, the first quest with a matching ID
		// returns at once. If no quest matches, the code falls through to the activity rules
		// below.
		if ((id != 201 && 
		     id != 204)){
			for (int i = 0; i < tempList.Count; i++) {
				if (tempList[i].ID == id) {
					if (tempList[i].IsDone)
						return false;

					return true;
				}
			}
		}

        // An id with no activity record gives false before any per-kind rule runs.
        Activity ac = Client.ActivityMgr.GetActivity(id);
		if (ac == null)
			return false;

		// Cases that only break, and ids with no case at all, end with the final return false.
		switch ((ENUM_ACTIVITY)id) {
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVP:
			// Example: Show 1, Lv 20, role level 25 and an arena count of 3 gives true. With a
			// count of 0 it falls to break and returns false.
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.DC_ARENA) > 0)
				return true;

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PRACTICE:
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_JTZ:
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVE:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.PVE_GROUP) > 0)
				return true;

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_SLZT:
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_EXPFB:
			// This kind reads its level from the activity table instead of ac.Lv and does not
			// check Show.
			int acLv = CDataMgr.Activity.GetData<int>(id, CActivityTableField.Lv);

			if (Client.ClientRole.level >= acLv &&
				Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_DAY_COUNT) > 0)
								return true;

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_HAPPYTRIGER:
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_GWGC:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

			// Besides being running itself, this kind needs activity 302 running and uses
			// remaining = Number minus the used count. Example: Number 3 and count 1 gives 2 > 0,
			// so true; count 3 gives 0, so false.
			if (ac != null && ac.Show == 1 && Client.ClientRole.level >= ac.Lv &&
			    (Client.ActivityMgr.HasRunActivity(302)) && (ac.Number - Client.QueryDayCountByType(DayCountEnum.DAY_COUNT_GWGC) > 0))
				return true;

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_BJSH:
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_YSWBZ:
			// Level and Show come from the table. A VIP above level 0 qualifies if either boat has
			// hp left, while a non-VIP qualifies only on the junior boat.
			if (Client.ClientRole.level >= CDataMgr.Activity.GetData<int>(id, CActivityTableField.Lv) &&
				CDataMgr.Activity.GetData<int>(id, CActivityTableField.Show) == 1) {
				if (Client.VipMgr.Vip.Level > 0) {
					if (Client.StoreHouseMgr.seniorBoat.hp > 0 ||
					    Client.StoreHouseMgr.juniorBoat.hp > 0)
						return true;
				} else {
					if (Client.StoreHouseMgr.juniorBoat.hp > 0)
						return true;
				}
			}

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CASTLE:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.PVE_CASTLE_DAY_COUNT) > 0)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_DIANTANG:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

			// Besides its own running check, this also requires activity 306 to be running.
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			  	(Client.ActivityMgr.HasRunActivity(306)) && (Client.QueryDayCountByType(DayCountEnum.DC_PVP) > 0))
				return true;

			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_MONEYFB:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.MONEY_ACTIVITY_DAY_COUNT) > 0)
				return true;
		    break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_FAME:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_FAME_COUNT) > 0)
				return true;
		    break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_LADDER_FB:
			// The ladder instance also needs CurLadder above 0.
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_LADDER_FB_COUNT) > 0
				&& Client.LadderManager.CurLadder > 0)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_WORLD_BOSS:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
			    Client.QueryDayCountByType(DayCountEnum.WORLD_BOSS_BATTLE_TIMES) > 0)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_SCENE_THROUGH:
			// The test is inverted here: the activity is shown only while the day count is exactly
			// 0.
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level
				 && Client.QueryDayCountByType(DayCountEnum.SCENE_THROUGH_DAY_COUNT) == 0) 
					return true;
            break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PUSH_TOWER:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

            if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
                Client.QueryDayCountByType(DayCountEnum.PushTowerDayCount) > 0)
				return true;
            break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_BALANCE_TOWER:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

            if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
                Client.QueryDayCountByType(DayCountEnum.BalanceTowerDayCount) > 0)
				return true;
            break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_LADDER:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

            if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
                Client.QueryDayCountByType(DayCountEnum.LADDER_DAY_COUNT) > 0)
				return true;
            break;
        case ENUM_ACTIVITY.ENUM_ACTIVITY_GANG_PVE:
            // Shown only while ActivityUI last started in gang-scene mode, because mCurrArea is a
            // static field set in ActivityUI.Start.
            if (ac != null && ActivityUI.mCurrArea == ActivityUI.ShowArea.SHOW_AT_GANGSCENE &&
                ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
                Client.QueryDayCountByType(DayCountEnum.GANG_SCENE_TYPE_COUNT) > 0)
                return true;
            break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVStride:
			// Gated on the client's IsPvsOpen flag; no daily count is checked.
			if (!Singleton<Client>.Instance.IsPvsOpen)
				return false;

			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level &&
				Singleton<Client>.Instance.IsPvsOpen)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_FieldBoss:
			//Activity 必须开启
			if (!Client.ActivityMgr.HasRunActivity(ac.ID))
				return false;

			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CONVOY:
			// Convoy and challenge need only Show and level.
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level)
				return true;
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CHALLENGE:
			if (ac != null && ac.Show == 1 && ac.Lv <= Client.ClientRole.level)
				return true;
			break;
		}//end switch

		return false;
	}
}
