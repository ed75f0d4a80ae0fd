/*
 * Holds a player attribute and callback; clicks hand the attribute to the callback, doing nothing
 * until SetData supplies one.
 */
using net_protocol;
using UnityEngine;

public class PvsNoBattlModel : MonoBehaviour
{
	public delegate void OnClickHandle(PlayerAttr attr);

	private PlayerAttr mRoleAttr;

	private OnClickHandle mHandle;

	public void SetData(PlayerAttr attr, OnClickHandle handle)
	{
		mRoleAttr = attr;
		mHandle = handle;
	}

	private void OnClick()
	{
		if (mHandle != null)
		{
			mHandle(mRoleAttr);
		}
	}
}
