/*
 * Drives a support button for a gang battle territory. The click handler comes from
 * InitSupportData. The client's GangBattleSupport event is subscribed in Awake and removed in
 * OnDestroy, so the subscription lasts for the object's whole life, which OnClose ends by
 * destroying it.
 */
using net_protocol;
using System;
using UnityEngine;

public class GangSupport : MonoBehaviour
{
	public delegate void OnClickHandle();

	public UISprite normalSprite;

	public UISprite CheckSprite;

	public GameObject buttonLight;

	public UILabel colonel;

	public UILabel gangName;

	public UILabel level;

	public UILabel support;

	private GangSupport.OnClickHandle mHandle;

	public void InitSupportData(GangSupport.OnClickHandle handle)
	{
		this.mHandle = handle;
	}

	private void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Awake()
	{
		Singleton<Client>.Instance.GangBattleSupport += new Client.OnGangBattleSupport(this.GangBattleSupport);
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.GangBattleSupport -= new Client.OnGangBattleSupport(this.GangBattleSupport);
	}

	private void GangBattleSupport(PBGangBattleTerritorySupport data)
	{
		if (data == null)
		{
			return;
		}
	}

	/// <summary>
	/// A press only counts while the normal sprite is showing. After it runs the handler, it
	/// switches to the check state, so repeated presses are ignored until SetEnable(true) is called
	/// again.
	/// </summary>
	private void OnSendSupportBtn()
	{
		if (this.mHandle != null)
		{
			if (this.normalSprite.gameObject.activeSelf)
			{
				this.mHandle();
				this.SetEnable(false);
			}
		}
	}

	/// <summary>
	/// The button light is shown only together with the normal sprite. A false value hides the
	/// light and shows the check sprite alone.
	/// </summary>
	public void SetEnable(bool bEnable)
	{
		this.normalSprite.gameObject.SetActive(false);
		this.CheckSprite.gameObject.SetActive(false);
		this.buttonLight.SetActive(false);
		if (bEnable)
		{
			this.normalSprite.gameObject.SetActive(true);
			this.buttonLight.SetActive(true);
		}
		else
		{
			this.CheckSprite.gameObject.SetActive(true);
		}
	}
}
