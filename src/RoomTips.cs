/*
 * Drives one treasure room tile. InitItem gives its texture a new material, loads the image and
 * sets the first background. RefreshItem switches between two backgrounds, and PlayEffect shows an
 * effect object for two seconds. A click looks up this room's row for the currently selected
 * treasure tier through StoreHouseMgr and shows a tooltip built from XML label nodes inside a root
 * element.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 藏宝库TIPS
/// </summary>
public class RoomTips : MonoBehaviour 
{
	public	int		m_RoomID;
	public	UISprite BackSp;
	public	UITexture Tex;
	public	GameObject EffectGo;

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	void OnEnable()
	{
		// Hides any effect left showing when the object was disabled partway through the two
		// seconds.
		EffectGo.SetActive(false);
	}

	/// <summary>
	/// 开箱子成功播放奖励特效
	/// </summary>
	public void PlayEffect()
	{
		EffectGo.SetActive(true);
		StartCoroutine("PlayEffectEnd");
	}

	System.Collections.IEnumerator PlayEffectEnd()
	{
		yield return new WaitForSeconds(2);
		EffectGo.SetActive(false);
	}

	public void InitItem(float sx, float sy, string texName)
	{
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		Material mt = new Material(shader);
		Tex.material  = mt;
		// If loading returns null, the new material keeps no main texture.
		Texture2D tex = Tex.AysnLoadTex(texName, ".png");
		if(tex != null)
		{
			Tex.material.mainTexture = tex;
		}

	    Tex.depth = 11;
		Tex.gameObject.transform.localScale = new Vector3(sx, sy, 1);

		if(BackSp != null)
		{
			BackSp.spriteName = "treasure_back_1";
		}
	}

	public void RefreshItem(bool bActive)
	{
		if(bActive)
		{
			if(BackSp != null)
			{
				BackSp.spriteName = "treasure_back_2";
			}
		}
		else
		{
			if(BackSp != null)
			{
				BackSp.spriteName = "treasure_back_1";
			}
		}
	}

	void OnClick()
	{
		WDBSheetLine data = Client.StoreHouseMgr.GetTreasureLine(m_RoomID);
		if(data != null)
		{
			// The tooltip holds two white lines: the description at size 24, then the type name at
			// size 20.
			string ToolTips = MakeXMLLable(Color.white, 24, data.GetData<string>(WDB_TreasureField.miaoshu));
			ToolTips += MakeXMLLable(Color.white, 20, data.GetData<string>(WDB_TreasureField.Typename));
			Client.DoLoginAwardToolTips(MakeXMLLast(ToolTips), transform.position, 0.0f);
		}
	}

	/// <summary>
	/// For white at size 24 this yields font="24" with r, g, b and a each printed with two decimals
	/// in the current culture, and Separator and Compose at 0 unless passed.
	/// </summary>
	string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
	{
		//默认XML内容
		string xmlContent = string.Format(
			"<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
			fontSize,
			content,
			color.r, color.g,
			color.b, color.a, Separator, Compose);

		return xmlContent;
	}
	string MakeXMLLast(string nodes)
	{
		//默认XML内容
		string xmlContent = string.Format(
			"<root>\n{0}</root>\n",
			nodes);
		return xmlContent;
	}
}
