/*
 * Holds the column indexes of the world boss table as static readonly fields, filled by name
 * lookup in the static constructor. That constructor runs once, before the first access to any
 * member, so CDataMgr.WorldBoss must already be loaded by then. Otherwise every index stays 0 for
 * the life of the program.
 */
using UnityEngine;

public class WorldBossField
{
  public static readonly int ID;
  public static readonly int Name;
  public static readonly int SceneId;
  public static readonly int Sword;
  public static readonly int BossID;
  public static readonly int CostType;
  public static readonly int Cost;
  public static readonly int Times;
  public static readonly int FightTime;
  public static readonly int ItemId;
  public static readonly int ItemNum;

  /// <summary>
  /// Each out argument receives the index for the matching column name; callers then pass these
  /// indexes to row reads.
  /// </summary>
  static WorldBossField()
  {
    WDBData worldBoss = CDataMgr.WorldBoss;
    if (worldBoss == null)
      return;
    worldBoss.GetFieldByName("ID", out ID);
    worldBoss.GetFieldByName("Name", out Name);
    worldBoss.GetFieldByName("SceneId", out SceneId);
    worldBoss.GetFieldByName("Sword", out Sword);
    worldBoss.GetFieldByName("BossID", out BossID);
    worldBoss.GetFieldByName("CostType", out CostType);
    worldBoss.GetFieldByName("Cost", out Cost);
    worldBoss.GetFieldByName("Times", out Times);
    worldBoss.GetFieldByName("FightTime", out FightTime);
    worldBoss.GetFieldByName("ItemId", out ItemId);
    worldBoss.GetFieldByName("ItemNum", out ItemNum);
  }
}
