/*
 * On the first enable, creates the right and left poker-group pages from prefabs as children of
 * this object and places the left page at LeftPagePos; later enables reuse both pages. OnClose
 * sends OnPokerGroupUIClose up to the parent object.
 */
using UnityEngine;

public class PokerGroupUIController : MonoBehaviour {
	private GameObject RightPage;
	private GameObject LeftPage;
	private string RightPagePrefabPath = "HeroPoker/PokerGroupRightPage";
	private string LeftPagePrefabPath = "HeroPoker/PokerGroupLeftPage";
	public Vector3 LeftPagePos = new Vector3(-82.5f, 77.7f, 0);
	
	void OnEnable () {
		if (RightPage != null && LeftPage != null) {
			return;
		}
		
		GameObject rightPageSource = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(RightPagePrefabPath), typeof(GameObject));
		RightPage = NGUITools.AddChildNotLoseScale(this.gameObject, rightPageSource);
		
		GameObject leftPageSource = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(LeftPagePrefabPath), typeof(GameObject));
		LeftPage = NGUITools.AddChildNotLoseScale(this.gameObject, leftPageSource);
		LeftPage.transform.localPosition = LeftPagePos;	
	}

	void OnClose()
	{
		// With DontRequireReceiver, nothing fails if the parent has no handler.
		this.transform.parent.gameObject.SendMessage("OnPokerGroupUIClose", SendMessageOptions.DontRequireReceiver);
	}
}
