/*
 * Builds a row of star prefabs, each holding two half-star sprites, as children laid out by a
 * UILineFlowLayout, and returns the row's size. Awake makes sure the layout exists before children
 * are added to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolTipsStarCtrl : MonoBehaviour {
	const string  lightStarName = "star_half_1";
	const string  darkStarName = "star_half_2";
	const string  emptyStarName = "star_half_3";
	int m_nStarCount;
	UILineFlowLayout lineFlowLayout;
	
	void Awake() {
		lineFlowLayout = gameObject.GetComponent<UILineFlowLayout>();
		if (lineFlowLayout == null) {
			lineFlowLayout = gameObject.AddComponent<UILineFlowLayout>();
		}
	}
	
	public Vector2 SetStarNumAndGetSize(int num, int emptyCount){
		Vector2 sizeVec = new Vector2();
		// Each 5 of num plus emptyCount is one half star, and each prefab holds two halves; e.g.
		// num 10, emptyCount 5 gives 3 halves, 2 prefabs, delOne true.
		int star = (num + emptyCount) / 5;
		m_nStarCount = star % 2 > 0 ? star / 2 + 1 : star / 2;
		bool delOne = star % 2 > 0;
		
		GameObject starPiece = (GameObject)Resources.Load("Prefab/UI/EquipStar");
		List<UISprite> spList = new List<UISprite>();
		for (int i = 0; i < m_nStarCount; i++) {
			GameObject piece = null;
			piece = NGUITools.AddChildNotLoseScale(gameObject, starPiece, null);
			
			UISprite[] starLight_dark = piece.GetComponentsInChildren<UISprite>(true);
			spList.Add(starLight_dark[0]);
			spList.Add(starLight_dark[1]);
			UILineFlowLayoutChild uiChild;
			if (i == 0) {
				uiChild = new UILineFlowLayoutChild(piece.transform, true);
				piece.transform.localPosition = new Vector3(5f, -2f, 0f);
			} else {
				uiChild = new UILineFlowLayoutChild(piece.transform, false);
			}		
			lineFlowLayout.childrens.Add(uiChild);
		}
		
		for (int i = 0; i < spList.Count; i++) {
			// With an odd half count the spare last half shows the empty sprite, so the example
			// reads light, light, dark, empty.
			if (delOne && i == spList.Count - 1) {
				spList[i].spriteName = emptyStarName; 
				break;
			}
			// Half i is lit while num covers 5*(i+1).
			if ((num - 5*i)/5 > 0) {
				spList[i].spriteName = lightStarName;
			} else {
				spList[i].spriteName = darkStarName;
			}
		}
		lineFlowLayout.space = 8f;
		lineFlowLayout.mRefreshCount += 5;
		lineFlowLayout.IsNeedRefresh = true;
		// Uses the spacing set above: 2 prefabs give 20*2 + 8 = 48.
		sizeVec.x = 20 * m_nStarCount + (m_nStarCount - 1) * lineFlowLayout.space;
		sizeVec.y = 15f;
		return sizeVec;
	}
}
