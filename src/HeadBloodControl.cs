/*
 * Floats a health bar above a unit, colouring it once, blue when the unit's group is not hostile
 * to the player's role model and red otherwise, then each frame lifting it by object height plus
 * collider height.
 */
using UnityEngine;

public class HeadBloodControl : MonoBehaviour
{
	public float BloodPercent
	{
		set
		{
			this.BloodSlider.sliderValue = value;
		}
	}

	private void Init()
	{
		if (SceneControl.mSelf.RoleModelGo != null)
		{
			int groupType = SceneControl.mSelf.RoleModelGo.GroupType;
			if (!SceneControl.IsHostility(this.UnderAttackControl.GroupType, groupType))
			{
				this.BloodSprite.spriteName = "blood_blue";
			}
			else
			{
				this.BloodSprite.spriteName = "blood_red";
			}
		}
		// Set even when no role model exists, so the colour is then never chosen.
		this.mHasInit = true;
	}

	private void Awake()
	{
		this.mCacheTrans = base.gameObject.transform;
	}

	private void Update()
	{
		if (!this.mHasInit)
		{
			this.Init();
		}
		Vector3 localPosition = Vector3.zero;
		// The int cast drops any fractional collider height, e.g. 1.8 becomes 1.
		localPosition.y = this.UnderAttackControl.ActionControl.ObjectHeight + (float)((int)this.UnderAttackControl.Data.Collider_Height);
		this.mCacheTrans.localPosition = localPosition;
	}

	public UISlider BloodSlider;

	public UnderAttackControl UnderAttackControl;

	public UISprite BloodSprite;

	private Transform mCacheTrans;

	private bool mHasInit;
}
