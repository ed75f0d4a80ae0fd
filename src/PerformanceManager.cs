/*
 * Reads the player's stored performance level once, when the manager is built, and turns it into
 * feature switches and count limits. Every bool is off only at LowLevel, except
 * NotDestroySceneAnimation, which needs HighLevel. Every limit comes from a low, middle and high
 * triple passed to ByLevel.
 */
using UnityEngine;

/// <summary>
/// Limits that keep the game smooth on the device: the player's chosen level, kept in
/// PlayerPrefs, or the middle level until one is chosen. A new level takes effect in a new
/// manager.
/// </summary>
public class PerformanceManager
{
    private const string PlayerSetLevelKey = "PerformanceLevel";

    /// <summary>
    /// Raw stored value. It stays Unknown when nothing has been saved, and PlayerSetLevel reports
    /// it unchanged.
    /// </summary>
    private PerformanceLevel mPlayerSetLevel;
    /// <summary>
    /// Effective level behind every switch and limit. Unknown is replaced by MiddleLevel, so this
    /// field never holds Unknown.
    /// </summary>
    private PerformanceLevel mLevel;

    public PerformanceManager()
    {
        mPlayerSetLevel = (PerformanceLevel)PlayerPrefs.GetInt(PlayerSetLevelKey, (int)PerformanceLevel.Unknown);
        mLevel = mPlayerSetLevel == PerformanceLevel.Unknown ? PerformanceLevel.MiddleLevel : mPlayerSetLevel;
    }

    public PerformanceLevel PlayerSetLevel
    {
        get { return mPlayerSetLevel; }
    }

    /// <summary>
    /// Saves and flushes the new level but does not change either field of this instance, so
    /// PlayerSetLevel keeps returning the old value.
    /// </summary>
    public void DoPlayerSetLevel(PerformanceLevel level)
    {
        PlayerPrefs.SetInt(PlayerSetLevelKey, (int)level);
        PlayerPrefs.Save();
    }

    public bool IsShowParticle
    {
        get { return mLevel != PerformanceLevel.LowLevel; }
    }

    public bool CanEnterFieldBoss
    {
        get { return mLevel != PerformanceLevel.LowLevel; }
    }

    public bool OpenHallRandomNPC
    {
        get { return mLevel != PerformanceLevel.LowLevel; }
    }

    public bool OpenMonsterSpeek
    {
        get { return mLevel != PerformanceLevel.LowLevel; }
    }

    public bool NotDestroySceneAnimation
    {
        get { return mLevel == PerformanceLevel.HighLevel; }
    }

    public int MaxCityPlayerCount
    {
        get { return ByLevel(10, 20, 30); }
    }

    public int MaxCacheAssetCount
    {
        get { return ByLevel(20, 40, 60); }
    }

    public int MaxBattleAudioShotCount
    {
        get { return ByLevel(4, 6, 8); }
    }

    public int MaxEffectCountInFieldBoss
    {
        get { return ByLevel(10, 20, 30); }
    }

    public int MaxUnderAttackEffectCount
    {
        get { return ByLevel(2, 4, 6); }
    }

    /// <summary>
    /// Any level other than LowLevel and HighLevel takes the middle value, including a stored
    /// number outside the enum; for example, MaxCacheAssetCount gives 20, 40 or 60.
    /// </summary>
    private int ByLevel(int low, int middle, int high)
    {
        switch (mLevel)
        {
            case PerformanceLevel.LowLevel:
                return low;
            case PerformanceLevel.HighLevel:
                return high;
            default:
                return middle;
        }
    }
}
