/*
 * Resolves the wing virtue table's column indexes once on first use of the class, and reads role
 * attributes by row index and a built column name.
 */
using UnityEngine;

public class WDB_WingVirtue
{
  public static readonly int ID;
  public static readonly int EvilName;
  public static readonly int VirName;
  public static readonly int VirPos;
  public static readonly int Colour;

  static WDB_WingVirtue()
  {
    WDBData wingVirtue = CDataMgr.WingVirtue;
    // A missing table leaves every index at 0 permanently.
    if (wingVirtue == null)
      return;
    wingVirtue.GetFieldByName("ID", out ID);
    wingVirtue.GetFieldByName("EvilName", out EvilName);
    wingVirtue.GetFieldByName("VirName", out VirName);
    wingVirtue.GetFieldByName("VirPos", out VirPos);
    wingVirtue.GetFieldByName("Colour", out Colour);
  }

  public static int GetVirtueAttr(int index, int occuption, int type)
  {
    int attr = -1;
    WDBData wingVirtue = CDataMgr.WingVirtue;
    if (wingVirtue != null)
      attr = wingVirtue.GetData<int>(index, string.Format("Role_{0}_{1}", occuption, type));
    return attr;
  }
}
