/// <summary>
/// 帮会技能数据
/// </summary>
public class GangSkillData : DBProtoBase
{
}
