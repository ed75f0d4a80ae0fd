using UnityEngine;

/// <summary>
/// One row of the rank list, holding the labels for a single player.
/// </summary>
public class PVPRankItem : MonoBehaviour
{
	
	/// <summary>
	/// 玩家名字
	/// </summary>
	public UILabel name;
	/// <summary>
	/// 玩家等级
	/// </summary>
	public UILabel level;
	/// <summary>
	/// 玩家战斗力
	/// </summary>
	public UILabel fight;
	/// <summary>
	/// 队伍中的角色
	/// </summary>
	public UISprite trend;
}
