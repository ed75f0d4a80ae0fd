
/// <summary>
/// Static UI and game-data helpers that null-guard GameObject visibility, read the volume from the
/// client config, fill avatar and item-cell widgets from resources and data tables, format counts,
/// times and colors as strings, and query scene pass state and daily challenge counts. The methods
/// call no shared helper state of their own. Several read global game state through
/// Singleton&lt;Client&gt;.Instance, Client.BattleMgr and the CDataMgr tables. Only
/// GetMusicEffectVal checks the client for null, so the other methods need that state set up before
/// they are called.
/// </summary>
public class Helper
{
    public Helper()
    {
        
    }

    //设置GameObj的active状态
    public static void SetGameObjVisible(UnityEngine.GameObject obj, bool flag)
    {
        if(obj != null)
        {
            obj.SetActive(flag);
        }
    }

    /// <summary>
    /// Returns true only when the object exists and its own activeSelf flag really changes. A null
    /// object, or one already in the requested state, returns false. A child with activeSelf true
    /// under an inactive parent counts as already visible.
    /// </summary>
    public static bool SetGameObjVisibleIfNot(UnityEngine.GameObject obj, bool flag)
    {
        if(obj != null)
        {
            if (obj.activeSelf != flag)
            {
                obj.SetActive(flag);
                return true;
            }
        }
        
        return false;
    }

    public static float GetMusicEffectVal()
    {
        if (Singleton<Client>.Instance != null && Singleton<Client>.Instance.systemConfig != null)
        {
            return Singleton<Client>.Instance.systemConfig.Volume;
        }

        // Falls back to full volume (1.0) when either the client or its config is missing.
        UnityEngine.Debug.Log("the cliet is null");
        return 1.0f;
        
    }

    // 根据职业id，加载Texture
    public static void SetTextureHeadImg(UITexture avatar, int oc, int texDepth)
    {
        if (avatar == null) return;

        #region [setTexture]

        // 设置
        var material = UnityEngine.Resources.Load("Material/BattleMap") as UnityEngine.Material;
        avatar.depth = texDepth;
        // Each avatar gets its own copy of the BattleMap material, so setting mainTexture below
        // changes only this widget. The loaded template is released once it has been copied.
        avatar.material = new UnityEngine.Material(material);
        UnityEngine.Resources.UnloadAsset(material);

        // The path is built from the id, so oc = 3 loads "Textures/role/roleChoose/role3". A
        // missing asset leaves mainTexture null.
        avatar.material.mainTexture = UnityEngine.Resources.Load("Textures/role/roleChoose/role" + oc.ToString()) as UnityEngine.Texture2D;

        #endregion
    }
    

    /// <summary>
    /// Expects go to carry ItemCellData and, among its children, a UILabel and an
    /// ItemCellImageData. None of these lookups is null-checked, so a missing component fails with
    /// an exception.
    /// </summary>
    public static void SetEquipInfo(UnityEngine.GameObject go, int item_id,string count)
    {
        ItemCellData data = go.GetComponent<ItemCellData>();
        data.IsShowEquipInfo = false;
        data.SetItemData(new CItem(item_id, 0));
        CItemData Itemdata = new CItemData();
        Itemdata.Init(item_id);
        data.SetItemQuality(Itemdata);
        go.GetComponentInChildren<UILabel>().text = count;

        // 图片
        var icon = go.GetComponentInChildren<ItemCellImageData>();
        string iconValue = CDataMgr.Item.GetData<string>(item_id, CItemTableField.Icon);
        icon.SetImageData(iconValue);
    }


    public static string GetBagItemNum(long num)
    {
        string numValue = string.Empty;
        // Counts from 10000 upward are divided by 10000, truncated and put into text 5208. For
        // example, 25300 gives 2, while 9999 is shown as "9999".
        if (num >= 10000)
        {
            // 万
            numValue = string.Format(CDataMgr.GetText(5208), (int)(num / 10000));
        }
        else
        {
            numValue = num.ToString();
        }
        return numValue;
    }

    public static string TransferNum(long num)
    {
        string numValue = string.Empty;
        // Uses the same formatting as GetBagItemNum but switches only at 100000. So 99999 stays
        // literal, while 123456 becomes 12 in text 5208.
        if (num >= 100000)
        {
            // 万
            numValue = string.Format(CDataMgr.GetText(5208), (int)(num / 10000));
        }
        else
        {
            numValue = num.ToString();
        }
        return numValue;
    }

    /// <summary>
    /// 获取场景是否已通过
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static bool ScenePassed(int sceneId)
    {
        int sceneType = CDataMgr.GameScene.GetData<int>(sceneId, WDB_GameSceneField.Difficulty);
        if (sceneType == (int)SceneDifficultyType.SDT_GESHA)
        {
            // For SDT_GESHA scenes, the pass check uses the scene in the Connect column instead of
            // the scene itself.
            sceneId = CDataMgr.GameScene.GetData<int>(sceneId, WDB_GameSceneField.Connect);
        }
        return Client.BattleMgr.ContainsPassedScene(sceneId);
    }

    /// <summary>
    /// 获取副本数量
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static int GetSceneAllCount(int sceneId)
    {
        int sceneCount = 0;
        sceneCount = CDataMgr.GameScene.GetData<int>(sceneId, WDB_GameSceneField.Number);

        return sceneCount;
    }

    public static int GetSceneCount(int sceneId)
    {
        // The table's Number is replaced, not reduced, by the count of the first matching entry in
        // the client's daily list. It stays unchanged when no entry matches.
        int sceneCount = GetSceneAllCount(sceneId);

        // 获取已挑战的次数
        foreach (net_protocol.PBCount kv in Singleton<Client>.Instance.m_HeroDayCountList)
        {
            if (kv.id == sceneId)
            {
                sceneCount = kv.count;
                break;
            }
        }

        return sceneCount;
    }

    /// <summary>
    /// An empty string returns true and a null string throws. Only ASCII 0–9 pass, so signs, spaces
    /// and decimal points fail.
    /// </summary>
    public static bool isNumerais(string param)
    {
        for (int i = 0; i < param.Length; i++)
        {
            if (param[i] < '0' || param[i] > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 返回时:分:秒
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetTimeStampString(float time)
    {
        // Worked example: 90061.5 gives hour 25, min 1501 % 60 = 1 and sec 1. The hour is printed
        // as 25 % 24, so the result is "01:01:01" and whole days are dropped.
        int hour = (int)(time / 3600);
        int min = (int)(time / 60) % 60;
        int sec = (int)(time) % 60;
        return string.Format("{0:d2}:{1:d2}:{2:d2}", hour % 24, min, sec);
    }

    /// <summary>
    /// 转换颜色值为文本
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static string ConvertColorToString(UnityEngine.Color color)
    {
        // Alpha is ignored and each channel is truncated, so r = 0.5 becomes 127, printed as "7F".
        return string.Format("{0:X2}{1:X2}{2:X2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
    }

    /// <summary>
    /// 获取奖励Icon
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetAwardIcon(AwardType type)
    {
        string icon = string.Empty;

        // Each case reads I_Icon from the row at a fixed index. AT_Item and AT_Luck both use index
        // 7. Any type not listed returns an empty string.
        switch (type)
        {
            case AwardType.AT_EXP:
                // 经验
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(0, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Money:
                // 金币s
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(1, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Item:
                // 物品
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(7, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Honour:
                // 荣誉
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(2, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_DragonStone:
                // 龙石
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(3, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Diamond:
                // 钻石
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(4, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Prestige:
                // 声望
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(5, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Tili:
                // 体力
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(6, CRewardTypeIconField.I_Icon);
                break;
            case AwardType.AT_Luck:
                // 运气
                icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(7, CRewardTypeIconField.I_Icon);
                break;
        }

        return icon;
    }
}
