/*
 * Maps the god resonate table's column names to integer indices once, in the static constructor,
 * reading them from CDataMgr.GodResonate. Row i of Effects holds the index of column Effect_{i+1}
 * in slot 0 and of Eff_{i+1}_1 in slot 1, so only the first parameter column of each effect is
 * resolved.
 */
using System;
using UnityEngine;

public static class WDB_GodResonate {
    static WDB_GodResonate() {
        var db = CDataMgr.GodResonate;
        db.GetFieldByName("ID", out ID);
        db.GetFieldByName("GodLevel", out GodLevel);
        db.GetFieldByName("GodQuality", out GodQuality);
        db.GetFieldByName("Icon", out Icon);
        db.GetFieldByName("Dec", out Dec);

        for (int i = 0; i < MaxEffect; i++) {
            db.GetFieldByName("Effect_" + (i + 1), out Effects[i, 0]);
            db.GetFieldByName(String.Format("Eff_{0:d}_{1:d}", i + 1, 1), out Effects[i, 1]);
        }
    }

    /// <summary>
    /// Must stay declared above Effects, because static initializers run in text order and the
    /// array size reads it.
    /// </summary>
    public static readonly int MaxEffect = 3;

    public static readonly int ID;
    public static readonly int GodLevel;
    public static readonly int GodQuality;
    public static readonly int Icon;
    public static readonly int Dec;
    public static readonly int[,] Effects = new int[MaxEffect, 2];
}
