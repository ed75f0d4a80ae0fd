/*
 * Shows the star count as a row of cloned star objects under a UIGrid, creating clones on demand,
 * reusing them and hiding any extra instead of destroying them. Its two handlers are invoked by
 * message broadcast from the operate panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConvoyStarController : MonoBehaviour {

	public GameObject cloneHost;
	
	private UIGrid grid;
	List<GameObject> starList;

	void Start () {
	
	}

	public void SetCurConvoyStar(int starNum){
		if(starList==null){
			starList=new List<GameObject>();
		}
		// Going from 3 stars to 5 adds two clones; going to 2 then hides indices 2 to 4.
		for (int i = 0; i < starNum; i++) {
			if(i>=starList.Count){
				GameObject star=NGUITools.AddChildNotLoseScale(gameObject,cloneHost);
				starList.Add(star);
			}
			starList[i].SetActive(true);
		}
		
		for (int i = starNum; i < starList.Count; i++) {
			starList[i].SetActive(false);
		}
		
		if(grid==null){
			grid=gameObject.GetComponent<UIGrid>();
		}

		// Asks the grid to lay out its children again.
		grid.repositionNow=true;
	}

		void BroadShowStarEffectMsg()
		{
			if (starList != null && starList.Count > 0)
			{
				for (int i = 0; i < starList.Count; i++)
				{
					// Each star's RefreshStarEffect, when present, plays its scale pulse.
					starList[i].BroadcastMessage("ShowStarEffect", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

	void OnDestroy(){
		if(starList!=null && starList.Count>0){
			starList.Clear();
			starList=null;
		}
	}
}
