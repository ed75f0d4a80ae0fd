/*
 * Loads the help table once into per-type lists of HelpInfo and hands those lists to the UI. It
 * also provides a fixed map from guide level names to client states. Init must run before
 * GetHelpInfoList returns any entries, because the lists are created empty in the constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HelpManager : Singleton<HelpManager>
{
    // 新手引导相关String和Int的关联
    public static Dictionary<string, EClientState> StrLevelToEClientStateMap = new Dictionary<string, EClientState>() {
            { "PVEMore", EClientState.E_CS_PVEMore}, 
            { "Star", EClientState.E_CS_Star}, 
            { "Angel", EClientState.E_CS_Angel}, 
            { "Ghost", EClientState.E_CS_Ghost}, 
            { "RuneScene", EClientState.E_CS_Rune}, 
            { "TowerScene", EClientState.E_CS_Tower}, 
            { "GangScene", EClientState.E_CS_GangScene}, 
            { "StoreHouse", EClientState.E_CS_StoreHouse}, 
            { "PVPUI", EClientState.E_CS_PVPUI}, 
            { "GangBattle", EClientState.E_CS_GangScene}, 
            { "GodWeapon", EClientState.E_CS_GodWeapon}, 
            { "ChallengeQuest", EClientState.E_CS_ChallengeQuest}, 
        };
    

        // 只加载一次
        private bool IsLoaded = false;
        // 帮助提示容器
        private Dictionary<HelpType, List<HelpInfo>> HelpInfoListMap = null;

        public HelpManager()
        {
            HelpInfoListMap = new Dictionary<HelpType, List<HelpInfo>>();
            // Pre-creates empty lists for HelpType values 1 to 10. Init adds each row through the
            // indexer, so a row whose type falls outside that range throws KeyNotFoundException.
            for (int i = 1; i < 11; ++i)
            {
                List<HelpInfo> HelpInfoList = new List<HelpInfo>();
                HelpInfoListMap.Add((HelpType)i, HelpInfoList);
            }
        }

        public Dictionary<HelpType, List<HelpInfo>> GetHelpInfoListMap()
        {
            return HelpInfoListMap;
        }

        /// <summary>
        /// Drops the map and the loaded flag when the instance is finalized.
        /// </summary>
        ~HelpManager()
        {
            HelpInfoListMap = null;
            IsLoaded = false;
        }

        // 初始化
        public void Init()
        {
            // 保证只init一次
            if (IsLoaded)
            {
                return;
            }


            int HelpRecordCount = CDataMgr.Help.GetRecordCount();
            for (int i = 0; i < HelpRecordCount; ++i)
            {
                WDBSheetLine sheetLine = CDataMgr.Help.GetDataByNumber(i);
                if (sheetLine != null)
                {
                    HelpInfo info = new HelpInfo();
                    info.ID = (int)sheetLine.GetData(WDB_Help.ID);
                    info.Name = (string)sheetLine.GetData(WDB_Help.Name);
                    info.MethodName = (string)sheetLine.GetData(WDB_Help.Method);
                    info.Type = (HelpType)((int)sheetLine.GetData(WDB_Help.Type));
                    info.Lv = (int)sheetLine.GetData(WDB_Help.Lv);
                    // ReqMission is stored as text in the table and converted to an int here. A
                    // non-numeric value throws FormatException.
                    info.ReqMission = Convert.ToInt32((string)sheetLine.GetData(WDB_Help.ReqMission));
                    info.Icon = (string)sheetLine.GetData(WDB_Help.Icon);
                    info.ShowBtn = (int)sheetLine.GetData(WDB_Help.ReqParam2);
                    info.ActionType = (HelpActionType)((int)sheetLine.GetData(WDB_Help.ReqParam3));
					info.Desc =   (string)sheetLine.GetData(WDB_Help.Desc);
	
					info.AwardTypes = ProcessAwardType((string)sheetLine.GetData(WDB_Help.AwardTypes)); 

					info.StarNums =ProcessStarNumbers((string)sheetLine.GetData(WDB_Help.AwardStars));
				

                    // 将info按类型加入到info列表容器中
                    HelpInfoListMap[info.Type].Add(info);
                }
            }

            // 加载数据完成
            IsLoaded = true;
        }
		
		private AwardType[] ProcessAwardType(string strAwards)
		{
			// "-1" means no awards and yields null. Otherwise the comma-separated IDs are
			// converted in order, so "1,3" becomes two AwardType values.
			if (strAwards == "-1") return null;
			string[] strAwardsSplited = strAwards.Split(',');
			AwardType[] types=new AwardType[strAwardsSplited.Length];
			for (int i = 0; i < strAwardsSplited.Length; ++i)
			{
				types[i] = (AwardType)Convert.ToInt32(strAwardsSplited[i]);
			}
			return types;
		}
		
		
		private int[] ProcessStarNumbers(string strStars)
		{
			if (strStars == "-1") return null;
			string[] strStarsSplited = strStars.Split(',');
			int[] stars = new int[strStarsSplited.Length];
			for (int i = 0; i < strStarsSplited.Length; ++i)
			{
				// An empty entry sets its slot to 0 and stops parsing, so every later slot also
				// stays 0. For example, "2,,3" gives [2,0,0].
				if(string.IsNullOrEmpty(strStarsSplited[i]))
				{
					stars[i] = 0;
					break;
				}
				stars[i] = Convert.ToInt32(strStarsSplited[i]);
				// Star counts outside 1 to 3 are logged but still kept.
				if (stars[i] < 1 || stars[i] > 3)
				{
					Debug.LogWarning("ProcessStarNumbers:Wrong Award Star Number Config");
				}
			}
			return stars;


		}

        /// <summary>
        /// Sorts each type's list in place with HelpInfoCompare.
        /// </summary>
        private void SortHelpInfoListByLV()
        {
            HelpInfoCompare helpInfoCompare = new HelpInfoCompare();
            foreach (List<HelpInfo> helpInfoList in HelpInfoListMap.Values)
            {
                helpInfoList.Sort(helpInfoCompare);
            }
        }

        public List<HelpInfo> GetHelpInfoList(HelpType HT)
        {
            List<HelpInfo> helpInfoList = null;
            // An unknown type is logged and returns null, not an empty list.
            if (HelpInfoListMap.TryGetValue(HT, out helpInfoList) == false)
            {
                Debug.Log("Unknown HelpType " + HT);
            }
            return helpInfoList;
        }

}
