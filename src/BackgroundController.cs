/*
 * Reads a JSON config from Resources once at Start, picks the entry whose key equals UIname, and
 * applies it to the shared background. The entry gives a title text id and a comma-separated list
 * of money types for the money display slots. A non-empty CacheText set beforehand overrides the
 * configured title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController: MonoBehaviour 
{
	public string UIname;
	public GameObject MoneyShowParent;
	public LocalizationLabelText UITitle;
	public UIButtonMessage CloseBtn;
	
	[HideInInspector]
	public GameObject ColseBtnTarget;

	private string mCacheText;
	/// <summary>
	/// Holds a literal title; when non-empty at Start it wins over the config's TitleName id.
	/// </summary>
	public string CacheText {
		get { return mCacheText; }
		set { mCacheText = value; }
	}	
	public GameObject BackGroundObj;

	public MoneyShowController[] moneyShow= new MoneyShowController[3];

	public static readonly string BackgroundConfigPath = "NewUI/NewUIPrefabs/CommonBackground/BackgroundConfig";
	public static readonly string MoneyTypesValKey = "Types";
	public static readonly string TitleNameValKey = "TitleName";

	public static readonly string MoneyShowPrefabPath = "NewUI/NewUIPrefabs/CommonBackground/MoneyShowController";

	/// <summary>
	/// Runs at Start rather than Awake, so a UIname assigned by the creator right after
	/// instantiation is already in place.
	/// </summary>
	private void Start()
	{
		TextAsset textAssets = Resources.Load(BackgroundConfigPath) as TextAsset;
		if (textAssets == null) 
		{
			Debug.Log ("Null Performance Config");
			return;
		}
		string configJson = textAssets.text;

		LKJson jsonConfigHelper = new LKJson ();
		LKJsonObj configObj = jsonConfigHelper.DeSerializer (configJson);

		Dictionary<string, object> UINameDict = configObj.GetDictionaryData ();

		LKJsonObj curUIName = null;

		if (UINameDict != null) 
		{
			// Linear search by key equality; if nothing matches, curUIName stays null and the UI
			// is left unchanged.
			foreach (string uiName in UINameDict.Keys) 
			{
				if (uiName == this.UIname) 
				{
					curUIName = UINameDict [uiName] as LKJsonObj;
					break;
				}
			}
		}

		if (curUIName != null) 
		{
			Dictionary<string, object> dataObj = curUIName.GetDictionaryData();
			if (dataObj != null) 
			{
				foreach (string curKey in dataObj.Keys) 
				{
					if (curKey == TitleNameValKey) 
					{
						// The TitleName value must be a numeric string, for example "123" for text
						// key 123, or int.Parse throws.
						int titleId = int.Parse((string)(dataObj[curKey] as LKJsonObj));

						if (string.IsNullOrEmpty(this.CacheText))
						{
							this.UITitle.enabled = true;
							this.UITitle.TextKeyID = titleId;
						}
						else
						{
							this.UITitle.enabled = false;
							this.UITitle.textLabel.text = this.CacheText;
						}
					}
					if (curKey == MoneyTypesValKey) 
					{
						// Position i in the list drives moneyShow[i]: "0,-1,2" sets slot 0 to type
						// 0, hides slot 1 and sets slot 2 to type 2.
						string[] moneyTypestr = dataObj[curKey].ToString().Split(new char[]{','});

						for(int i = 0; i < moneyTypestr.Length; i++)
						{
							int cachedValue = int.Parse(moneyTypestr[i]);
							if(cachedValue >= 0)
							{
								UIMoneyType showType = (UIMoneyType)cachedValue;
								moneyShow[i].ChangeMoneyType(showType);
							}
							else
							{
								moneyShow[i].gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}
	}

}
