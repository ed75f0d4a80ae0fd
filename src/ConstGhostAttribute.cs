/// <summary>
/// Read-only view of one row of the Ghost table, chosen by id in the constructor. Each getter reads
/// a column of that row, while the skill and image getters follow the row's skill and card ids into
/// the Skills and GhostCard tables. Coloured names wrap the plain or level-suffixed name in a
/// colour picked from a quality value. Example: GetName(3) gives the name followed by "+3", and
/// levels of zero or below give the bare name. GetColorNameBreakLevel takes its quality from the
/// caller instead of the row and always appends the level, even 0. CanChange is true only when
/// ChangeOK equals exactly 1, and GetRecommenedCombat reads an integer column and widens it to
/// float.
/// </summary>
public class ConstGhostAttribute : DBProtoBase
{
    int levelLimit = -1;
    int qualityLimit = -1;
    int redQuality = 7;

    public ConstGhostAttribute(int ghostID)
    {
        InitDB(ghostID, CDataMgr.Ghost);
    }

    public int GetID()
    {
        return GetData<int>(WDB_GhostField.ID);
    }

    public string GetName()
    {
        return GetData<string>(WDB_GhostField.Name);        
    }

    public string GetName(int leve)
    {
        if (leve <= 0) return GetName();
        return GetData<string>(WDB_GhostField.Name) + "+" + leve;
    }

    public int GetCardId()
    {
        return GetData<int>(WDB_GhostField.CardID);
    }

    public int GetMonsterID()
    {
        return GetData<int>(WDB_GhostField.MonsterID);
    }

    public string GetSkillName()
    {
        return CDataMgr.Skills.GetData<string>(GetSkillID(), WDB_SkillTableField.Skill_Name);
    }

    public string GetSkillDesc()
    {
        return CDataMgr.Skills.GetData<string>(GetSkillID(), WDB_SkillTableField.Desc);
    }

    public int GetSkillID()
    {
        return GetData<int>(WDB_GhostField.Skill);
    }

    public int GetQualityLevel()
    {
        return GetData<int>(WDB_GhostField.Quality);
    }

    public string GetColorName()
    {
        var color = ColorOperation.GetNameColorStrByQuality(GetQualityLevel());
        return ColorOperation.MakeColorStr(color.ToString(), GetName());
    }

    public string GetColorName(int level)
    {
        var color = ColorOperation.GetNameColorStrByQuality(GetQualityLevel());
        return ColorOperation.MakeColorStr(color.ToString(), GetName(level));
    }

    public string GetColorNameBreakLevel(int quality, int level)
    {
        var color = ColorOperation.GetNameColorStrByQuality(quality);
        return ColorOperation.MakeColorStr(color.ToString(), GetName() + "+" + level);
    }

    //英灵星星个数
    public int GetStarNum()
    {
        return GetData<int>(WDB_GhostField.Star);
    }

    //英灵最大星星个数
    public int GetMaxStarNum()
    {
        return GetData<int>(WDB_GhostField.MaxStar);
    }

    //升星下一个ID
    public int GetNextStarSoulId()
    {
        return GetData<int>(WDB_GhostField.StarID);
    }

    public bool CanChange()
    {
        return GetData<int>(WDB_GhostField.ChangeOK) == 1;
    }

    public int GetGroupID()
    {
        return GetData<int>(WDB_GhostField.GroupID);
    }

    public int GetAbilityID()
    {
        return GetData<int>(WDB_GhostField.AbilityID);
    }

    public float GetZoom()
    {
        return GetData<float>(WDB_GhostField.Zoom);
    }

    public float GetShow()
    {
        return GetData<float>(WDB_GhostField.Show);
    }

    //出战查看
    public float GetShowDetial()
    {
        return GetData<float>(WDB_GhostField.Show_Detail);
    }

    public float GetHeight()
    {
        return GetData<float>(WDB_GhostField.Height);
    }

    public float GetRecommenedCombat()
    {
        return GetData<int>(WDB_GhostField.Combat);
    }

    public string GetImageString()
    {
        int cardID = GetCardId();
        return CDataMgr.GhostCard.GetData<string>(cardID, WDB_GhostCard.Icon);
    }

    public float GetImageScale()
    {
        int cardID = GetCardId();
        return CDataMgr.GhostCard.GetData<float>(cardID, WDB_GhostCard.Image_Scale);
    }
}
