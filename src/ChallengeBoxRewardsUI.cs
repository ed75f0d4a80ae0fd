/*
 * Shows the rewards for a rank. Setting Rank looks up the reward rows and fills one label per row,
 * hiding unused labels. The sure button destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeBoxRewardsUI : MonoBehaviour
{
	public UILabel Label_Title;
	public UILabel[] Label_Rewards;

	private int rank;
	public int Rank
	{
		get
		{
			return rank;
		}

		set
		{
			// Every assignment rebuilds the labels, even when the value is unchanged.
			rank = value;
			InitRewardsInfo (value);
		}
	}

	// Init ui data.
	/// <summary>
	/// Inits the rewards info.
	/// </summary>
	/// <param name="myRank">My rank.</param>
	private void InitRewardsInfo (int myRank)
	{
		List<RewardsData> myRewardsDataList = WDB_ChallengeScore.GetRewardsData (myRank);
		
		// A null list leaves every label as it was.
		if (null == myRewardsDataList) {
			return;
		}
		
		for (int i = 0; i < Label_Rewards.Length; i++) {
			// This is the same as i < Count: with 2 rows and 4 labels, labels 0 and 1 are filled
			// and 2 and 3 are hidden. Rows beyond the label count are not shown.
			if (myRewardsDataList.Count - i >= 1) { // has data.
				if (null != Label_Rewards [i]) {
					Label_Rewards [i].text = string.Format (CDataMgr.GetText (2013), myRewardsDataList [i].ItemNum) + "  " + CDataMgr.Item.GetData<string> (myRewardsDataList [i].ItemID, CItemTableField.ItemName);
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
	
	#region event call back.
	/// <summary>
	/// Raises the sure click event.
	/// </summary>
	private void OnSureClick ()
	{
		Destroy (this.gameObject);
	}
	#endregion
}
