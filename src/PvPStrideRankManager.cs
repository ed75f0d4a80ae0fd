/*
 * Holds the ranking state read by the rank panel: the rule text, status, the player's rank and
 * points, button texts, and the top and end row lists.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PvPStrideRankManager: Singleton<PvPStrideRankManager> 
{	
	public string ConsumeRule;
	public int RankStatus;
	
	public int MyRank;
	public float MyPoint; 
	
	public string LastTime;
	
	public string BtnText1;
	public string BtnText2;
	
	public List<S2CConsumeRankData> rankTop;
	public List<S2CConsumeRankData> rankEnd;
	 
	public List<PBWorldRankAward> rankAward1;
	public List<PBWorldRankAward> rankAward2;
	public List<PBWorldRankAward> rankAward3;
	public List<PBWorldRankPointParam> rankPoint;
	
	public void init() {
	}
		
	/// <summary>
	/// True while the rule text is null or empty, meaning the config has not been filled yet.
	/// </summary>
	public bool CanUpdateRankInfo() {
		return string.IsNullOrEmpty(ConsumeRule); 
	}
}
