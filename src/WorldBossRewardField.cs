/*
 * Resolves the world boss reward table's column indexes once and keeps them in static readonly
 * fields.
 */
using UnityEngine;

public class WorldBossRewardField
{
  public static readonly int BossId;
  public static readonly int Item0;
  public static readonly int ItemNum0;

  static WorldBossRewardField()
  {
    WDBData worldBossReward = CDataMgr.WorldBossReward;
    if (worldBossReward == null)
      return;
    worldBossReward.GetFieldByName("BossId", out BossId);
    // The column names "Item_0" and "Num_0" differ from the field names that hold their indexes.
    worldBossReward.GetFieldByName("Item_0", out Item0);
    worldBossReward.GetFieldByName("Num_0", out ItemNum0);
  }
}
