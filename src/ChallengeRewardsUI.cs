/*
 * Fills a player's challenge result card whenever Data is assigned: name and level, rank, score,
 * elapsed time, the rank's reward rows and a layout chosen by rank. A rank of zero or less counts
 * as unranked, which hides the rank and reward title and switches to a shorter background shifted
 * down. Positive ranks use the full-height centered layout. The close button destroys the card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRewardsUI : MonoBehaviour
{
	public UILabel Label_Name;
	public UILabel Label_Rank;
	public UILabel Label_Score;
	public UILabel Label_Time;
	public UILabel Label_RewardsTitle;
	public UILabel[] Label_Rewards;
	public UISprite Sprite_BG;
	public UISprite Sprite_GrayBG;
	
	private net_protocol.PBChallengePlayer data;
	public net_protocol.PBChallengePlayer Data
	{
		get
		{
			return data;
		}
		
		set
		{
			// Assigning Data redraws the whole card; InitRewardsUI reads the value's fields
			// without a null check.
			data = value;
			InitRewardsUI (value);
		}
	}
	
	// Init ui data.
	/// <summary>
	/// Inits the rewards U.
	/// </summary>
	/// <param name="clickData">Click data.</param>
	public void InitRewardsUI (net_protocol.PBChallengePlayer clickData)
	{
		// name.
		SetName (clickData.role_name, clickData.level);
		
		// rank.
		SetRankScoreTime (clickData.rank, clickData.score, clickData.use_time);
		
		// rewards.
		SetRewards (clickData.rank);
		
		// bg.
		SetBG (clickData.rank);
	}
	
	/// <summary>
	/// Sets the name.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="level">Level.</param>
	private void SetName (string name, int level)
	{
		if (null != Label_Name) {
			// Level 12 is shown as the name, four spaces, then "Lv12".
			Label_Name.text = name + "    " + "Lv" + level.ToString ();
		}
	}
	
	/// <summary>
	/// Sets the rank score time.
	/// </summary>
	/// <param name="rank">Rank.</param>
	/// <param name="score">Score.</param>
	/// <param name="time">Time.</param>
	private void SetRankScoreTime (int rank, int score, int time)
	{
		if (null != Label_Rank) {
			// Zero or negative means unranked, so the label is hidden instead of showing a number.
			if (0 >= rank) {
				Label_Rank.gameObject.SetActive (false);
			} else {
				Label_Rank.text = string.Format (CDataMgr.GetText (3170), rank);
				Label_Rank.gameObject.SetActive (true);
			}
		}

		if (null != Label_Score) {
			Label_Score.text = string.Format(CDataMgr.GetText(47579), score);
		}
		
		// The time is in seconds: 3725 gives 1 hour, 2 minutes and 5 seconds, shown through
		// TimeChange as 01, 02 and 05.
		int hour = time / 3600;
		int minute = (time / 60) % 60;
		int second = time % 60;
		
		if (null != Label_Time) {
			Label_Time.text = string.Format(CDataMgr.GetText(47580), TimeChange(hour), TimeChange(minute), TimeChange(second));
		}
	}
	
	/// <summary>
	/// Sets the rewards.
	/// </summary>
	/// <param name="rank">Rank.</param>
	private void SetRewards (int rank)
	{
		if (null != Label_RewardsTitle) {
			// Visibility is set by rank here, then set again below from whether any reward rows
			// exist.
			Label_RewardsTitle.text = CDataMgr.GetText (7172);
			
			if (0 >= rank) {
				Label_RewardsTitle.gameObject.SetActive (false);
			} else {
				Label_RewardsTitle.gameObject.SetActive (true);
			}
		}
		
		List<RewardsData> myRewardsDataList = WDB_ChallengeScore.GetRewardsData (rank);
		
		// A null list returns early, keeping the rank-based title visibility and leaving reward
		// labels untouched.
		if (null == myRewardsDataList) {
			return;
		}

		// An empty reward list hides the title even for a positive rank.
		if (0 == myRewardsDataList.Count) {
			Label_RewardsTitle.gameObject.SetActive (false);
		} else {
			Label_RewardsTitle.gameObject.SetActive (true);
		}	
		
		// Label i shows row i while i < Count; with one row only label 0 stays visible.
		for (int i = 0; i < Label_Rewards.Length; i++) {
			if (myRewardsDataList.Count - i >= 1) { // has data.
				if (null != Label_Rewards [i]) {
					Label_Rewards [i].text = CDataMgr.Item.GetData<string> (myRewardsDataList [i].ItemID, CItemTableField.ItemName) + "  " + string.Format (CDataMgr.GetText (2013), myRewardsDataList [i].ItemNum);
				}

				if (!Label_Rewards [i].gameObject.activeSelf) {
					Label_Rewards [i].gameObject.SetActive (true);
				}
			} else { // not have data.
				if (Label_Rewards [i].gameObject.activeSelf) {
					Label_Rewards [i].gameObject.SetActive (false);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the BG.
	/// </summary>
	/// <param name="rank">Rank.</param>
	private void SetBG (int rank)
	{
		// Unranked layout: a 320-tall background raised by 80, the gray background raised by 100
		// and the whole card moved down 100. Ranked ranks use a 480-tall centered layout.
		if (0 >= rank) {
			if (null != Sprite_BG) {
				Sprite_BG.transform.localPosition = new Vector3(0.0f, 80.0f);
				Sprite_BG.transform.localScale = new Vector3(480.0f, 320.0f, 1.0f);
			}
			
			if (null != Sprite_GrayBG) {
				Sprite_GrayBG.transform.localPosition = new Vector3(0.0f, 100.0f);
			}

			gameObject.transform.localPosition = new Vector3(0.0f, -100.0f);
		} else {
			if (null != Sprite_BG) {
				Sprite_BG.transform.localPosition = new Vector3(0.0f, 0.0f);
				Sprite_BG.transform.localScale = new Vector3(480.0f, 480.0f, 1.0f);
			}
			
			if (null != Sprite_GrayBG) {
				Sprite_GrayBG.transform.localPosition = new Vector3(0.0f, 0.0f);
			}
			
			gameObject.transform.localPosition = new Vector3(0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Times the change.
	/// </summary>
	/// <returns>The change.</returns>
	/// <param name="time">Time.</param>
	private string TimeChange (int time)
	{
		string myTime = string.Empty;
		
		// Pads a single digit with a leading zero: 5 becomes "05", 12 stays "12".
		if (10 > time) {
			myTime = "0" + time.ToString ();
		} else {
			myTime = time.ToString ();
		}
		
		return myTime;
	}
	
	#region event call back.
	/// <summary>
	/// Raises the close click event.
	/// </summary>
	private void OnCloseClick ()
	{
		Destroy (this.gameObject);
	}
	#endregion
}
