
/// <summary>
/// 一夫当关（必杀技）使用次数管理
/// </summary>
public class UniqueSkillManager
{
    /// <summary>
    /// Uses in this scene, starting from the count passed to InitInScene.
    /// </summary>
    private int mUsedCount;
    /// <summary>
    /// Scene IsSkill value; GetOnceCost returns Disable only when it is 2.
    /// </summary>
    private int mUniqueSkillType;
    private int mFreeTimes;
    private int mBuyTimes;
    private int mDiamondCostFirstBuy;
    private int mDiamondMoreCostNextBuy;
    private int mDiamondMaxCostAllBuy;

    public static bool CanUseUniqueSkill(int sceneId)
    {
        // The scene allows the skill unless its IsSkill value is exactly 1.
        return CDataMgr.GameScene.GetData<int>(sceneId, WDB_GameSceneField.IsSkill) != 1;
    }

    /// <summary>
    /// 是否能继续释放一夫当关
    /// </summary>
    /// <value><c>true</c> if this instance can continue use; otherwise, <c>false</c>.</value>
    public bool CanContinueUse
    {
        get { return mUsedCount < (mFreeTimes + mBuyTimes); }
    }

    public int FreeTimes
    {
        get { return mFreeTimes; }
    }

    public int SurplusFreeTimes
    {
        // Not clamped, so it goes negative once paid uses begin.
        get { return mFreeTimes - mUsedCount; }
    }

    public void InitInScene(int hadUsedCount)
    {
        // Negative counts become 0.
        mUsedCount = UnityEngine.Mathf.Max(hadUsedCount, 0);
        mUniqueSkillType = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.IsSkill);
        mFreeTimes = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.FreeSkill);
        mBuyTimes = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.BuySkill);
        if (mBuyTimes == -1)
        {
            // Stands in for unlimited buys while keeping mFreeTimes + mBuyTimes within int for any
            // free count below 2^30.
            mBuyTimes = 1073741823; //WdbGameScene存的值为-1无效值
        }

        // Config rows 101, 102 and 103 give the first price, the increase per later purchase and
        // the price cap.
        mDiamondCostFirstBuy = CDataMgr.GameConfig.GetData<int>(101, WDB_GameConfig.Param);
        mDiamondMoreCostNextBuy = CDataMgr.GameConfig.GetData<int>(102, WDB_GameConfig.Param);
        mDiamondMaxCostAllBuy = CDataMgr.GameConfig.GetData<int>(103, WDB_GameConfig.Param);
    }

    /// <summary>
    /// 假如此时释放必杀技，需要的花费货币类型
    /// </summary>
    public UniqueSkillType GetOnceCost(out int needDiamondOrSurplusFree)
    {
        needDiamondOrSurplusFree = 0;
        UniqueSkillType releaseType = UniqueSkillType.Disallow;
        // Free uses come first; the out value is then the free uses left, not a price.
        if (mUsedCount < mFreeTimes)
        {
            releaseType = UniqueSkillType.Free;
            needDiamondOrSurplusFree = mFreeTimes - mUsedCount;
        }
        else if (mUsedCount < (mFreeTimes + mBuyTimes))
        {
            releaseType = UniqueSkillType.Charge;
            // The price rises linearly with paid uses already made, up to the cap. For example,
            // with first 10, step 5, cap 30, two free uses and four used: min(10 + 2×5, 30) = 20.
            needDiamondOrSurplusFree =
                UnityEngine.Mathf.Min(
                    mDiamondCostFirstBuy + ((mUsedCount - mFreeTimes) * mDiamondMoreCostNextBuy), mDiamondMaxCostAllBuy);
        }
        else if (mUniqueSkillType == 2) //disable
        {
            // Reached only with no uses left; any IsSkill value other than 2 leaves Disallow.
            releaseType = UniqueSkillType.Disable;
        }

        return releaseType;
    }

    public void SendUseUniqueSkill()
    {
        // Counted locally before sending, so the next GetOnceCost already reflects this use.
        mUsedCount += 1;
        CClientSendMessage.SendUseUniqueSKill();
    }

    public void ClearAll()
    {
        // With all counts zero, CanContinueUse is false and GetOnceCost falls to its last cases
        // until InitInScene runs again.
        mUsedCount = mFreeTimes = mBuyTimes = mDiamondCostFirstBuy = mDiamondMoreCostNextBuy = mDiamondMaxCostAllBuy = 0;
    }
}
