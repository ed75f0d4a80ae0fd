/*
 * Shows or hides its GameObject by comparing the client role's level with a threshold, or with an
 * inclusive range for Between. The thresholds come from the inspector, or, when m_UseConfig is
 * set, they are loaded once in Awake by id from game config or from text numbers. The check runs
 * on every enable and whenever Client raises ExpLevelChanged with true. The handler stays
 * subscribed from Awake until OnDestroy, so it still gets events while the object is disabled.
 */
using UnityEngine;

/// <summary>
///   指示Widget上的  [级别变化掉落奖励： （1）隐藏（3）]  是否显示的脚本 Begin
/// </summary>
public class UIWidgetShowWithLevel : MonoBehaviour
{
	/// <summary>
	///   内部变量-显示掉落奖励的最低级别 
	/// </summary>
	public int m_MinLevel;

	/// <summary>
	///   内部变量-显示掉落奖励的最高级别 
	/// </summary>
	public int m_MaxLevel;

	/// <summary>
	///   内部变量-显示掉落奖励判断的级别 
	/// </summary>
	public int m_Level;

	/// <summary>
	///   内部变量-是否从Config中读取
	/// </summary>
	public bool m_UseConfig;

	/// <summary>
	///   内部变量-从GameConfig还是Text中读取
	/// </summary>
	public ConfigType m_Config;

	/// <summary>
	///   内部变量-显示掉落奖励的最低级别Id，M_UseConfig为True才使用
	/// </summary>
	public int m_MinId;

	/// <summary>
	///   内部变量-显示掉落奖励的最高级别Id，M_UseConfig为True才使用 
	/// </summary>
	public int m_MaxId;

	/// <summary>
	///   内部变量-显示掉落奖励判断的级别Id , M_UseConfig为True这个Id必须确认正确 
	/// </summary>
	public int m_ID;

	/// <summary>
	///   内部类型 - 判断是否需要显示掉落奖励的逻辑（具体比如：大于。。。）
	/// </summary>
	public ComparerType m_Operator = ComparerType.Gte;

	private void Awake()
	{
        // All three values are overwritten from the same source, whichever operator is chosen.
        if (m_UseConfig)
        {
            switch (m_Config)
            {
            case ConfigType.GameConfig:
                m_MinLevel = CDataMgr.GetGameConfig(m_MinId);
                m_MaxLevel = CDataMgr.GetGameConfig(m_MaxId);
                m_Level = CDataMgr.GetGameConfig(m_ID);
                break;
            case ConfigType.Text:
                m_MinLevel = CDataMgr.GetNumberFromText(m_MinId);
                m_MaxLevel = CDataMgr.GetNumberFromText(m_MaxId);
                m_Level = CDataMgr.GetNumberFromText(m_ID);
                break;
            }
        }
        Singleton<Client>.Instance.ExpLevelChanged += Logic;
	}

    private void OnEnable()
    {
        Logic(true);
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= Logic;
	}
	
	private void Logic(bool levelup = false)
	{
        // Events raised with false leave visibility as it is; OnEnable passes true, so the check
        // always runs when the object is enabled.
        if (levelup == false)
        {
            return;
        }

		switch (m_Operator)
		{
		case ComparerType.Gte:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level >= m_Level);
			break;
		case ComparerType.Lte:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level <= m_Level);
			break;
		case ComparerType.Greater:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level > m_Level);
			break;
		case ComparerType.Less:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level < m_Level);
			break;
		case ComparerType.Equal:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level == m_Level);
			break;
		// Both ends are inclusive and m_Level is ignored; for example, with min 5 and max 10,
		// levels 5 and 10 show the object and level 11 hides it.
		case ComparerType.Between:
			Helper.SetGameObjVisible(gameObject, Client.ClientRole.level >= m_MinLevel && Client.ClientRole.level <= m_MaxLevel);
			break;
		}
	}

	public enum ComparerType
	{
		Greater,
		Less,
		Equal,
		Gte,
		Lte,
		Between,
	}

	public enum ConfigType
	{
		GameConfig,
		Text
	}
}
