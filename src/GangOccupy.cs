/*
 * Displays one occupied territory entry with its gang, profit and city labels and a claim button.
 * The button shows either a normal sprite or a check sprite. While the entry is enabled it listens
 * to the client's GangTerritoryGetAward event. When that event fires, the entry switches to the
 * check state and shows a centred notice.
 */
using net_protocol;
using UnityEngine;

public class GangOccupy : MonoBehaviour
{
	public delegate void OnClickHandle();

	public UILabel gangname;

	public UILabel Profit;

	public UILabel cityname;

	public UISprite NormalSpr;

	public UISprite CheckSpr;

	private GangOccupy.OnClickHandle mClickHandle;

	private void OnEnable()
	{
		Singleton<Client>.Instance.GangTerritoryGetAward += new Client.OnGangTerritoryGetAward(this.OnGangTerritoryGetAward);
	}

	private void OnDisable()
	{
		// Removing a new delegate built from the same target and method matches the one added in
		// OnEnable, so the subscription only exists while the object is enabled.
		Singleton<Client>.Instance.GangTerritoryGetAward -= new Client.OnGangTerritoryGetAward(this.OnGangTerritoryGetAward);
	}

	public void InitOccupyData(bool bEnable, string GnameStr, string profitStr, string cityNameStr, GangOccupy.OnClickHandle handle)
	{
		this.gangname.text = GnameStr;
		this.Profit.text = profitStr;
		this.cityname.text = cityNameStr;
		this.mClickHandle = handle;
		this.SetEnable(bEnable);
	}

	private void OnGangTerritoryGetAward()
	{
		this.SetEnable(false);
		Client.DoTishiCentre(0, CDataMgr.GetText(7087), 1);
	}

	/// <summary>
	/// The handler runs only while the normal sprite is showing, so an entry already in the check
	/// state ignores clicks.
	/// </summary>
	private void OnAwardBtn()
	{
		if (this.NormalSpr.gameObject.activeSelf && this.mClickHandle != null)
		{
			this.mClickHandle();
		}
	}

	private void OnClose()
	{
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Both sprites are hidden first so that exactly one ends up shown: true shows the normal
	/// sprite and false shows the check sprite.
	/// </summary>
	private void SetEnable(bool bActive)
	{
		this.NormalSpr.gameObject.SetActive(false);
		this.CheckSpr.gameObject.SetActive(false);
		if (bActive)
		{
			this.NormalSpr.gameObject.SetActive(true);
		}
		else
		{
			this.CheckSpr.gameObject.SetActive(true);
		}
	}
}
