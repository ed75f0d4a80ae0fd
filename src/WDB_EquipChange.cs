/// <summary>
/// Looks up the Id column and eight Job_ columns of CDataMgr.EquipChange and stores the Job_
/// results two per row in Changes.
/// </summary>
public static class WDB_EquipChange
{
	public static readonly int ID;
	public static readonly int[,] Changes;
	static WDB_EquipChange()
	{
		WDB_EquipChange.Changes = new int[4, 2];
		WDBData equipChange = CDataMgr.EquipChange;
		equipChange.GetFieldByName("Id", out WDB_EquipChange.ID);
		for (int i = 0; i < 4; i++)
		{
			// Row i takes Job_(2i) and Job_(2i+1), so i = 3 reads Job_6 and Job_7.
			equipChange.GetFieldByName("Job_" + i * 2, out WDB_EquipChange.Changes[i, 0]);
			equipChange.GetFieldByName("Job_" + (i * 2 + 1), out WDB_EquipChange.Changes[i, 1]);
		}
	}
}
