// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// The languages the game ships (one text asset each) and the one in use.
/// </summary>
public class Localization : MonoBehaviour
{
	static Localization mInst;

	static public Localization instance
	{
		get
		{
			if (mInst == null) mInst = Object.FindObjectOfType(typeof(Localization)) as Localization;
			return mInst;
		}
	}

	public TextAsset[] languages;

	[SerializeField] string mLanguage;

	public string currentLanguage
	{
		get { return mLanguage; }
		set { mLanguage = value; }
	}

	void Awake () { mInst = this; }
}
