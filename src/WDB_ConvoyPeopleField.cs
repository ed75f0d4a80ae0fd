/*
 * Resolves the convoy people table's column indices once, by header name, in the static
 * constructor that runs before the class's fields are first read. Other code uses these indices to
 * read each row's name, description, life, timing values, icons and size. If CDataMgr.ConvoyPeople
 * is null, the constructor skips every lookup and all ten indices keep their default 0.
 */
using UnityEngine;

public class WDB_ConvoyPeopleField {
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Desc;
	public static readonly int life;
	public static readonly int FightTime;
	public static readonly int CostTime;
	public static readonly int Icon;
	public static readonly int PeopleIcon;
	public static readonly int Width;
	public static readonly int Height;
	public WDB_ConvoyPeopleField() {
	}
	static WDB_ConvoyPeopleField() {
		WDBData a = CDataMgr.ConvoyPeople;
		if (a != null) {
			a.GetFieldByName("Id", out WDB_ConvoyPeopleField.ID);
			a.GetFieldByName("Name", out WDB_ConvoyPeopleField.Name);
			a.GetFieldByName("Desc", out WDB_ConvoyPeopleField.Desc);
			a.GetFieldByName("life", out WDB_ConvoyPeopleField.life);
			a.GetFieldByName("FightTime", out WDB_ConvoyPeopleField.FightTime);
			a.GetFieldByName("CostTime", out WDB_ConvoyPeopleField.CostTime);
			a.GetFieldByName("Icon", out WDB_ConvoyPeopleField.Icon);
			a.GetFieldByName("PeopleIcon", out WDB_ConvoyPeopleField.PeopleIcon);
			a.GetFieldByName("Width", out WDB_ConvoyPeopleField.Width);
			a.GetFieldByName("Height", out WDB_ConvoyPeopleField.Height);
		}
	}
}
