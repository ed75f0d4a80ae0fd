/*
 * Shows a star count as num/totle and a box sprite that depends on the active flag. A click calls
 * the stored handler only while the box is active.
 */
using UnityEngine;

public class BattleAwardSubController : MonoBehaviour
{
	public UILabel Lbl_Star;
	public UISprite AwardBox;
	private bool bActive;
	public delegate void OnClickBtn();
	private event BattleAwardSubController.OnClickBtn mHandle;
	/// <summary>
	/// Assigning the handler replaces any earlier one rather than adding to it.
	/// </summary>
	public void SetData(int num, int totle, bool active, BattleAwardSubController.OnClickBtn handle)
	{
		this.Lbl_Star.text = num.ToString () + "/" + totle.ToString ();
		this.RefreshData(active);
		this.mHandle = handle;
	}
	public void RefreshData(bool active)
	{
		this.bActive = active;
		if (this.bActive)
		{
			this.AwardBox.spriteName = "map_box_1";
		}
		else
		{
			this.AwardBox.spriteName = "map_box_2";
		}
	}
	private void OnClick()
	{
		if (this.bActive && this.mHandle != null)
		{
			this.mHandle();
		}
	}
}
