/*
 * Resolves the column indices of the dragon table, with four SizeColour columns and four Effect
 * and num column pairs stored in arrays. The arrays are created by field initializers, which run
 * before the static constructor body. So they exist even when CDataMgr.Dragon is null and the
 * constructor returns early.
 */
using System;
using UnityEngine;

public class WDB_Dragon {
	public const int MAX_OCCUPATION = 4;
	public const int MAX_COLOR = 4;
	public static readonly int Id;
	public static readonly int Unlock;
	public static readonly int Type;
	public static readonly int Location;
	public static readonly int ParentNum;
	public static readonly int NextNum;
	public static readonly int Size;
	public static readonly int[] SizeColour = new int[4];
	public static readonly int deplete;
	public static readonly int Xsitz;
	public static readonly int Ysitz;
	public static readonly int[,] EffectAndNum = new int[4, 2];
	public static readonly int CostMoney;
	public WDB_Dragon() {
	}
	static WDB_Dragon() {
		WDBData a = CDataMgr.Dragon;
		if (a == null) {
			return;
		}
		a.GetFieldByName("Id", out WDB_Dragon.Id);
		a.GetFieldByName("Unlock", out WDB_Dragon.Unlock);
		a.GetFieldByName("Type", out WDB_Dragon.Type);
		a.GetFieldByName("Location", out WDB_Dragon.Location);
		a.GetFieldByName("ParentNum", out WDB_Dragon.ParentNum);
		a.GetFieldByName("NextNum", out WDB_Dragon.NextNum);
		a.GetFieldByName("Size", out WDB_Dragon.Size);
		// The loop bound 4 matches the SizeColour length; headers run from SizeColour_0 to
		// SizeColour_3.
		for (int i = 0; i < 4; i++) {
			a.GetFieldByName("SizeColour_" + i, out WDB_Dragon.SizeColour[i]);
		}
		a.GetFieldByName("deplete", out WDB_Dragon.deplete);
		a.GetFieldByName("Xsitz", out WDB_Dragon.Xsitz);
		a.GetFieldByName("Ysitz", out WDB_Dragon.Ysitz);
		a.GetFieldByName("CostMoney", out WDB_Dragon.CostMoney);
		for (int j = 0; j < 4; j++) {
			// Row j pairs Effect_j in slot 0 with num_j in slot 1; j = 3 reads Effect_3 and num_3.
			a.GetFieldByName("Effect_" + j, out WDB_Dragon.EffectAndNum[j, 0]);
			a.GetFieldByName("num_" + j, out WDB_Dragon.EffectAndNum[j, 1]);
		}
	}
}
