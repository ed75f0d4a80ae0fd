/*
 * Reads wing settings for a level from the wing table, whose column indexes are resolved once in
 * the static constructor. WingPhoto holds one comma-separated string: element 0 is the art name,
 * elements 1 and 2 a position, and 3 and 4 a scale, so the photo, position and scale getters each
 * split the same cell. Effect and offset getters look up columns by name instead of by cached
 * index. Most getters return a default value when the table is not loaded.
 */
using System;
using UnityEngine;

public class WDB_WingWing
{
  public static readonly int ID;
  public static readonly int WingName;
  public static readonly int WingAttr;
  public static readonly int WingPhoto;
  public static readonly int StandEffect;
  public static readonly int RunEffect;
  public static readonly int WingAway;
  public static readonly int ActLevel;

  static WDB_WingWing()
  {
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing == null)
      return;
    wingWing.GetFieldByName("ID", out ID);
    wingWing.GetFieldByName("WingName", out WingName);
    wingWing.GetFieldByName("WingAttr", out WingAttr);
    wingWing.GetFieldByName("WingPhoto", out WingPhoto);
    wingWing.GetFieldByName("StandEffect", out StandEffect);
    wingWing.GetFieldByName("RunEffect", out RunEffect);
    wingWing.GetFieldByName("WingAway", out WingAway);
    wingWing.GetFieldByName("ActLevel", out ActLevel);
  }

  public static string GetWingString(int level)
  {
    // Levels of zero or below are treated as level 1, here and in the position and scale getters.
    if (level <= 0)
      level = 1;
    string artName = string.Empty;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
      artName = wingWing.GetData<string>(level, WDB_WingWing.WingPhoto).Split(',')[0];
    return artName;
  }

  public static Vector3 GetWingPos(int level)
  {
    if (level <= 0)
      level = 1;
    Vector3 pos = Vector3.zero;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
    {
      string[] strArray = wingWing.GetData<string>(level, WDB_WingWing.WingPhoto).Split(',');
      // Elements must be integers or int.Parse throws; for example "a,10,-5,2,2" gives position
      // (10, -5, 0).
      pos = new Vector3((float) int.Parse(strArray[1]), (float) int.Parse(strArray[2]), 0.0f);
    }
    return pos;
  }

  public static Vector3 GetWingScale(int level)
  {
    if (level <= 0)
      level = 1;
    Vector3 scale = Vector3.one;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
    {
      string[] strArray = wingWing.GetData<string>(level, WDB_WingWing.WingPhoto).Split(',');
      // The same cell "a,10,-5,2,2" gives scale (2, 2, 1); z is fixed at 1.
      scale = new Vector3((float) int.Parse(strArray[3]), (float) int.Parse(strArray[4]), 1f);
    }
    return scale;
  }

  public static string GetWingTitle(int level)
  {
    string title = string.Empty;
    // Matches level against the ID column rather than using it as a row key, and stops at the
    // first match; an empty string means no row matched.
    for (int number = 0; number < CDataMgr.WingWing.GetRecordCount(); ++number)
    {
      WDBSheetLine dataByNumber = CDataMgr.WingWing.GetDataByNumber(number);
      if (dataByNumber != null && dataByNumber.GetData<int>(WDB_WingWing.ID) == level)
      {
        title = dataByNumber.GetData<string>(WDB_WingWing.WingName);
        break;
      }
    }
    return title;
  }

  public static string GetWingAttr(int level)
  {
    string attr = string.Empty;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
      attr = (wingWing.GetData<int>(level, WDB_WingWing.WingAttr) / 100).ToString() + "%";
    return attr;
  }

  public static int GetWingAttrNum(int level)
  {
    int attrNum = 0;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
      attrNum = wingWing.GetData<int>(level, WDB_WingWing.WingAttr);
    return attrNum;
  }

  public static string GetWingEffect(int level, WingEffectType tp)
  {
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing == null)
      return null;
    string column = string.Empty;
    // Maps the effect type to a column name literal; the value read is the effect string for that
    // level.
    switch (tp)
    {
      case WingEffectType.HallStand:
        column = "StandEffect";
        break;
      case WingEffectType.HallRun:
        column = "RunEffect";
        break;
      case WingEffectType.WingAway:
        column = "WingAway";
        break;
    }
    return wingWing.GetData<string>(level, column);
  }

  public static Vector2 GetWingOffset(int occupation, int level, WingActionState type)
  {
    Vector2 offset = Vector2.zero;
    WDBData wingWing = CDataMgr.WingWing;
    if (wingWing != null)
    {
      // Occupation 1 and a state whose int value is 2 read column "Wing_1_2", whose value is split
      // as "x,y" into the offset.
      string[] strArray = wingWing.GetData<string>(level, string.Format("Wing_{0}_{1}", occupation, (int) type)).Split(',');
      offset = new Vector2((float) int.Parse(strArray[0]), (float) int.Parse(strArray[1]));
    }
    return offset;
  }
}
