/// <summary>
/// Holds one equipment attribute: an effect ID fixed at construction, plus a settable value and
/// description. It formats the attribute as display text, taking the effect name from
/// CDataMgr.GetPublicEffectString. The overloads differ in how a bonus after the value is shown in
/// green markup.
/// </summary>
public class ConstantEquipAttribOne
{
	//
	// ATTRIB
	//
	private int m_nEffect;          //属性列表
	private int m_nValue;           //属性值
	private int m_nParamID;
	private string m_strDesc;			//属性值描述
	//
	// PUBLIC
	//

	public ConstantEquipAttribOne ( int effect_id , int paramID )
	{
		m_nEffect = effect_id;
		m_nParamID = paramID;
	}

	public int Effect
	{
		get { return m_nEffect; }
	}

	public int Value
	{
		get { return m_nValue; }
		set { m_nValue = value; }
	}

	public int ParamID
	{
		get { return m_nParamID; }
	}
	
	public string Desc
	{
		get { return m_strDesc; }
		set { m_strDesc = value; }
	}
	
	public string PackDisplayString ()
	{
		return string.Format( "{0} +{1:d}", CDataMgr.GetPublicEffectString(Effect) , Value );
	}
	
	//是否以百分比显示属性
	private int IsParamPercent()
	{
		// Effects 1000 to 1999 and 3000 to 3999 display as percentages, and all others as plain
		// integers.
		if(m_nEffect >= 1000 && m_nEffect <= 1999)
		{
			return 1;
		}
		if(m_nEffect >= 3000 && m_nEffect <= 3999)
		{
			return 1;
		}
		return 0;
	}
	
	public string PackDisplayStringPercent ()
	{
		if(0 == Value)
		{
			return string.Empty;
		}
		
		if(IsParamPercent() == 1)
		{
			// Value is in ten-thousandths, so 250 prints as +2.5%; a zero Value already returned
			// an empty string.
			return string.Format("{0} [6fff21]+{1:f1}%[-]" , CDataMgr.GetPublicEffectString(Effect) , (float)Value/10000.0f*100.0f);
		}
		return string.Format( "{0} [6fff21]+{1:d}[-]", CDataMgr.GetPublicEffectString(Effect), Value );
	}
	
	public string PackDisplayString ( float multPlus )
	{
		if ( multPlus > 0.0f )
		{
			// The bonus is Value times multPlus rounded up, so Value 10 with multPlus 0.25 shows
			// "+10 (+3)".
			return string.Format( "{0} +{1:d} [6fff21](+{2:d})[-]", CDataMgr.GetPublicEffectString(Effect), Value, UnityEngine.Mathf.CeilToInt( Value*multPlus ) );
		}
		else
		{
			return string.Format( "{0} +{1:d}", CDataMgr.GetPublicEffectString(Effect), Value );
		}
	}

	public string PackDisplayString ( int extenAdd )
	{
		if ( extenAdd > 0 )
		{
			// Unlike the other overloads, no plus sign precedes Value.
			return string.Format( "{0} {1:d} [6fff21](+{2:d})[-]", CDataMgr.GetPublicEffectString(Effect), Value , extenAdd);
		}
		else
		{
			return string.Format( "{0} {1:d}", CDataMgr.GetPublicEffectString(Effect), Value );
		}
	}
}
