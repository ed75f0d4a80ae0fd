/// <summary>
/// Resolves column indices of CDataMgr.GhostGroup by name when the static constructor first runs,
/// including numbered column groups kept in arrays.
/// </summary>
public class WDB_GhostSoulGroupField
{
	public const int InvalidId = -1;

	public static readonly int ID;
	public static readonly int Name;

	public static readonly int[] AbilityID;
	public static readonly int[] Effect;
	public static readonly int[] Num;

	public WDB_GhostSoulGroupField() { }

	static WDB_GhostSoulGroupField()
	{
		// The arrays are created before the null check, so they exist even without the table;
		// their entries then stay 0.
		AbilityID = new int[5];
		Effect = new int[4];
		Num = new int[4];

		WDBData data = CDataMgr.GhostGroup;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Name", out Name);

			for (int i = 0; i < AbilityID.Length; ++i)
			{
				// AbilityID has five slots, so AbilityID_0 to AbilityID_4 are read, while Effect
				// and Num read four columns each.
				data.GetFieldByName("AbilityID_" + i, out AbilityID[i]);
			}

			for (int i = 0; i < Effect.Length; ++i)
			{
				data.GetFieldByName("Effect_" + i, out Effect[i]);
			}

			for (int i = 0; i < Num.Length; ++i)
			{
				data.GetFieldByName("num_" + i, out Num[i]);
			}
		}
	}
}
