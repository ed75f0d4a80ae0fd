/// <summary>
/// Resolves CDataMgr.GodWeapon column indices; several fields read columns whose names differ from
/// their own.
/// </summary>
public class WDB_GodWeapon
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Height;
	public static readonly int GWEffect;
	public static readonly int GWAnimation;
	public static readonly int Desc;
	public static readonly int HoleNum;
	public static readonly int DefaultAttrNum;

	public WDB_GodWeapon() { }
	
	static WDB_GodWeapon()
	{
		WDBData data = CDataMgr.GodWeapon;
		if (data != null)
		{
			data.GetFieldByName( "ID", out ID );
			data.GetFieldByName( "Name", out Name );
			data.GetFieldByName( "Height", out Height );
			// GWEffect comes from GodsEffect, GWAnimation from Prefab and DefaultAttrNum from
			// AttrNum7, so renaming a field or a column must keep these pairs together.
			data.GetFieldByName( "GodsEffect", out GWEffect );
			data.GetFieldByName( "Desc", out Desc );
			data.GetFieldByName( "Prefab", out GWAnimation );
			data.GetFieldByName( "HoleNum", out HoleNum );
			data.GetFieldByName( "AttrNum7", out DefaultAttrNum );
		}
	}
}
