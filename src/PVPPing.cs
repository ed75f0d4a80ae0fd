/*
 * Builds ping and network-quality label text from a latency value and writes it into the seat or
 * player widgets of several room screens. NetWorkState compares the time against two thresholds
 * read from game config entries 191 and 192 to pick one of three localized texts. The changeText
 * overloads walk a seat or player collection; the seat versions also fill any seat whose ping
 * label is still empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 显示ping通质量
/// </summary>
public class PVPPing
{
	
		public static string PingTime(int time)
		{
			// Localized text 320 followed by the time wrapped in colour markup, so a time of 45
			// yields that text plus "[fff8e7]45[-]".
			return CDataMgr.GetText(320)+string.Format("[fff8e7]{0}[-]", time);
		}
	
		/// <summary>
		/// 网络状态
		/// </summary>
		/// <returns>The state.</returns>
		/// <param name="time">Time.</param>
		public static string NetWorkState(int time)
		{
			string str = CDataMgr.GetText(52);
			// Thresholds are checked in order, so if entry 191 held 100 and 192 held 200, a time
			// of 80 gives text 52, 150 gives 53 and 250 gives 54; the assignment above is
			// overwritten in every branch.
			if (time < CDataMgr.GameConfig.GetData<int>(191,WDB_GameConfig.Param))
			{
				str = CDataMgr.GetText(52);
			}
			else if (time < CDataMgr.GameConfig.GetData<int>(192,WDB_GameConfig.Param))
			{
				str = CDataMgr.GetText(53);
			}
			else
			{
				str = CDataMgr.GetText(54);
			}
			return str;
		}


        public static void changeText(List<HeroRoomSeatController> CRoomSeats, long roleid,int time)
        {
            
            for (int j = 0; j < CRoomSeats.Count; j++)
            {
                // A blank ping label is filled with the current time so no seat stays empty; the
                // same seat is written again below if it also matches roleid.
                if (CRoomSeats[j] != null && CRoomSeats[j].UIPing.text == string.Empty)
                {
                    CRoomSeats[j].UIPing.text = PingTime(time);
                    CRoomSeats[j].UIDelayText.text = NetWorkState(time);
                }

                if (CRoomSeats[j] != null && CRoomSeats[j].RoleId == roleid)
                {
					CRoomSeats[j].UIPing.text = PingTime(time);
					CRoomSeats[j].UIDelayText.text = NetWorkState(time);
                }
            }
        }
        public static void changeText(RoomSeatControl[] CRoomSeats, long roleid, int time)
        {
            for (int j = 0; j < CRoomSeats.Length; j++)
            {

                if (CRoomSeats[j] != null && CRoomSeats[j].UIPing.text == string.Empty)
                {
                    CRoomSeats[j].UIPing.text = PingTime(time);
					CRoomSeats[j].UIDelayText.text = NetWorkState(time);
                }

                if (CRoomSeats[j] != null && CRoomSeats[j].RoleId == roleid)
                {
                    CRoomSeats[j].UIPing.text = PingTime(time);
					CRoomSeats[j].UIDelayText.text = NetWorkState(time);
                }
            }
        }

        /// <summary>
        /// This overload updates only the ping label and leaves the delay text untouched.
        /// </summary>
        public static void changeText(RoomSeatController[] CRoomSeats, long roleid, int time)
        {
            for (int j = 0; j < CRoomSeats.Length; j++)
            {

                if (CRoomSeats[j] != null && CRoomSeats[j].UIPing.text == string.Empty)
                {
                    CRoomSeats[j].UIPing.text = PingTime(time);
                }

                if (CRoomSeats[j] != null && CRoomSeats[j].RoleId == roleid)
                {
                    CRoomSeats[j].UIPing.text = PingTime(time);
                }
            }
        }


        public static void changeText(List<PVPRoomPlayer> pvpPlayers, long roleid, int time)
        {
            foreach (PVPRoomPlayer player in pvpPlayers)
            {
                // Only the player whose role id matches is updated; players with no attribute data
                // are skipped.
                if (player.m_Attr != null && player.m_Attr.role_id == roleid)
                {
                    player.m_LabelDelay.text = NetWorkState(time);
					player.m_LabelPing.text = PingTime(time);
                }
            }
        }
}
