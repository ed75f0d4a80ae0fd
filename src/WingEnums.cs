/// <summary>
/// Small enums for wing, map and virtue states. Most start at 0, but WinChallengeTypes,
/// WingActionState and WingEffectType start at 1, so their default value matches no member.
/// </summary>
public enum VirtueType
{
	Evil = 0,
	Virtue = 1,
}

public enum WinChallengeTypes
{
	WCT_Item = 1,
	WCT_Title = 2,
	WCT_Skill = 3,
}

public enum WingActionState
{
	Stand = 1,
	Run = 2,
	WingAway = 3,
}

public enum WingEffectType
{
	HallStand = 1,
	HallRun = 2,
	WingAway = 3,
}

public enum WingMapBattState
{
	Hide = 0,
	Open = 1,
	Pass = 2,
}

public enum WingMapLightState
{
	Hide = 0,
	Active = 1,
	UnActive = 2,
}

public enum WingMapLightType
{
	Small = 0,
	Middle = 1,
	Big = 2,
}

public enum WingMapType
{
	Map_Hide = 0,
	Map_Evil = 1,
	Map_Virtue = 2,
}
