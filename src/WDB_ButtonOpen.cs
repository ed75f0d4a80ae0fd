/*
 * Holds the column indices of the button-open table, resolved by name in the static constructor on
 * first use; all stay 0 when the table is not loaded.
 */
using UnityEngine;

public class WDB_ButtonOpen {
	public static readonly int Id;
	public static readonly int OpenName;
	public static readonly int FuctionName;
	public static readonly int QuestID;
	public static readonly int Weight;
	public static readonly int OpenSound;
	public WDB_ButtonOpen() {
	}
	static WDB_ButtonOpen() {
		WDBData a = CDataMgr.ButtonOpen;
		if (a != null) {
			a.GetFieldByName("ID", out Id);
			a.GetFieldByName("OpenName", out OpenName);
			a.GetFieldByName("FuctionName", out FuctionName);
			a.GetFieldByName("QuestID", out QuestID);
			a.GetFieldByName("Weight", out Weight);
			// The header is Open_Sound, with an underscore.
			a.GetFieldByName("Open_Sound", out OpenSound);
		}
	}
}
