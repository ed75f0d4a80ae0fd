/// <summary>
/// Maps every column of CDataMgr.Mercenary_Rorm to a static readonly int handle in one static
/// constructor, which the runtime runs once before the first access to any field. The five effect
/// slots are separate fields, Effect_0/num_0 through Effect_4/num_4, not arrays, so code that walks
/// them must name each one. All twenty-six fields stay 0 if the table is null at that first access.
/// </summary>
public class WDB_Mercenary_Rorm
{
	public static readonly int ID;
	public static readonly int MercenaryName;
	public static readonly int TypeID;
	public static readonly int Profession;
	public static readonly int ProfessionExplain;
	public static readonly int Quality;
	public static readonly int QualityDesc;
	public static readonly int QualityStarNum;
	public static readonly int Next;
	public static readonly int InitialLv;
	public static readonly int InitialSkill1;
	public static readonly int InitialSkill2;
	public static readonly int QuoteMonsterID;
	public static readonly int Effect_0;
	public static readonly int num_0;
	public static readonly int Effect_1;
	public static readonly int num_1;
	public static readonly int Effect_2;
	public static readonly int num_2;
	public static readonly int Effect_3;
	public static readonly int num_3;
	public static readonly int Effect_4;
	public static readonly int num_4;
	public static readonly int EncourageNum;
	public static readonly int MercenaryIcon;
	public static readonly int OpenSkill;
	
	
	static WDB_Mercenary_Rorm()
	{
		// Every string below matches its field name exactly, so renaming a field does not change
		// which column it reads, but changing a string does.
		WDBData data = CDataMgr.Mercenary_Rorm;
		if( data != null )
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("MercenaryName", out MercenaryName);
			data.GetFieldByName("TypeID", out TypeID);
			data.GetFieldByName("Profession", out Profession);
			data.GetFieldByName("ProfessionExplain", out ProfessionExplain);
			data.GetFieldByName("Quality", out Quality);
			data.GetFieldByName("QualityDesc", out QualityDesc);
			data.GetFieldByName("QualityStarNum", out QualityStarNum);
			data.GetFieldByName("Next", out Next);
			data.GetFieldByName("InitialLv", out InitialLv);
			data.GetFieldByName("InitialSkill1", out InitialSkill1);
			data.GetFieldByName("InitialSkill2", out InitialSkill2);
			data.GetFieldByName("QuoteMonsterID", out QuoteMonsterID);
			// Effect_k and num_k are looked up as pairs for k = 0 to 4, e.g. "Effect_3" and
			// "num_3".
			data.GetFieldByName("Effect_0", out Effect_0);
			data.GetFieldByName("num_0", out num_0);
			data.GetFieldByName("Effect_1", out Effect_1);
			data.GetFieldByName("num_1", out num_1);
			data.GetFieldByName("Effect_2", out Effect_2);
			data.GetFieldByName("num_2", out num_2);
			data.GetFieldByName("Effect_3", out Effect_3);
			data.GetFieldByName("num_3", out num_3);
			data.GetFieldByName("Effect_4", out Effect_4);
			data.GetFieldByName("num_4", out num_4);
			data.GetFieldByName("EncourageNum", out EncourageNum);
			data.GetFieldByName("MercenaryIcon", out MercenaryIcon);
			data.GetFieldByName("OpenSkill", out OpenSkill);
			
		}
	}
}
