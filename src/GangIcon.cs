/*
 * Shows one gang's cell in an auction list, made up of a selection highlight, the gang name and
 * active or inactive sprites. Each time the cell is enabled it resets to unselected and inactive
 * with the name hidden. A click sends the cell to gAuction through
 * SendMessage("OnSelectItemCell"), which does not require a receiver.
 */
using UnityEngine;

public class GangIcon : MonoBehaviour
{
	public UISprite Spr_Select;

	public UILabel GangName;

	public GangAuction gAuction;

	public UISprite[] ActiveSpr;

	public UISprite ActiveTopSpr;

	public void Select(bool bSel)
	{
		this.Spr_Select.gameObject.SetActive(bSel);
	}

	private void OnEnable()
	{
		this.GangName.gameObject.SetActive(false);
		this.Select(false);
		this.SetEnable(false);
	}

	private void OnClick()
	{
		this.gAuction.SendMessage("OnSelectItemCell", this, SendMessageOptions.DontRequireReceiver);
	}

	public void SetEnable(bool bEnable)
	{
		// The sprites are swapped only when exactly three are assigned. Slot 0 takes the icon, and
		// slots 1 and 2 take the line sprite. The name label is toggled even when this check
		// fails.
		if (this.ActiveSpr != null && this.ActiveSpr.Length == 3)
		{
			string spriteName;
			if (bEnable)
			{
				spriteName = "Icon_HD_11";
			}
			else
			{
				spriteName = "Icon_HD_12";
			}
			this.ActiveSpr[0].spriteName = spriteName;
			if (bEnable)
			{
				spriteName = "fire_line_green";
			}
			else
			{
				spriteName = "fire_line_gray";
			}
			for (int i = 1; i < this.ActiveSpr.Length; i++)
			{
				this.ActiveSpr[i].spriteName = spriteName;
			}
			string spriteName2 = "fire_line_gray";
			if (bEnable)
			{
				spriteName2 = "fire_line_green";
			}
			else
			{
				spriteName2 = "fire_line_gray";
			}
			this.ActiveTopSpr.spriteName = spriteName2;
		}
		this.GangName.gameObject.SetActive(bEnable);
	}
}
