/*
 * Shows one selected PokerGroupModel: its name, progress text and slider, description, effect
 * lines, and a horizontally draggable row of the cards it needs. While enabled, it listens to
 * Client.PokerMgr.OnPutPokerGroupModel, and each event stores the model, rebuilds the page and
 * resets the row to x = 0. Card cells are kept in mPokerCellList and reused from one model to the
 * next instead of being rebuilt. The left and right buttons tween the row by 126 units, then pull
 * it back inside the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PokerGroupRightPageController : MonoBehaviour {
	public UIPanel mPanel;
	public GameObject PokerParent;
	public UILabel GroupNameLbl;
	public UILabel ProgressLbl;
	public UISlider ProgressSlider;
	public UILabel GroupDescLbl;

	public UILabel[] EffectLbls;

	private string PokerPrefabPath = "HeroPoker/Poker";

	private Vector3 FirstPokerPos = new Vector3(-64.4f, 68.4f, 0);
	private Vector3 PokerDefaultScale = new Vector3(0.6f, 0.6f, 1);
	private PokerGroupModel m_PokerGroupModel;
	
	private List<PokerCell> mPokerCellList = new List<PokerCell>();	//UIPoker

	void Start () {
		m_PokerGroupModel = null;
	}

	private void OnEnable()
	{
		// This overwrites the inspector value with the UIPanel on PokerParent's parent, which
		// OnTweenPositionFinish then uses.
		mPanel = PokerParent.transform.parent.GetComponent<UIPanel>();

		// The subscription comes before the early return so that every enable listens for models.
		// OnDisable removes it again.
		Client.PokerMgr.OnPutPokerGroupModel += PutPokerGroupModel;

		// If a model was already shown, the existing UI is kept as it is.
		if (m_PokerGroupModel != null) {
			return;
		}
		
		mPokerCellList = new List<PokerCell>();
		
		RefreshUI();
	}

	private void OnDisable()
	{
		Client.PokerMgr.OnPutPokerGroupModel -= PutPokerGroupModel;
	}

	public void PutPokerGroupModel(PokerGroupModel groupModel)
    {		
		m_PokerGroupModel = groupModel;

		RefreshUI();

		Vector3 pos = PokerParent.transform.localPosition;
		pos.x = 0;
		PokerParent.transform.localPosition = pos;
	}

	private void RefreshUI()
	{
		// RefreshPokers returns at once when there is no model, so in that case only ClearUI
		// changes the page.
		RefreshPokers();

		if (m_PokerGroupModel == null) {	//模型显示状态初始化
			ClearUI();
			return;
		}

		GroupNameLbl.text = m_PokerGroupModel.PokerGroupName;
		ProgressLbl.text = m_PokerGroupModel.GetProgressStr();
		ProgressSlider.sliderValue = m_PokerGroupModel.GetProgress();
		GroupDescLbl.text = m_PokerGroupModel.PokerGroupDesc;

		List<EffectAndNum> effectList = m_PokerGroupModel.Effects;
		// For example, with four labels and two effects, labels 0 and 1 show the effects and
		// labels 2 and 3 are hidden. Effects beyond the number of labels are not shown.
		for (int i = 0; i < EffectLbls.Length; ++i)
		{			
			if (i >= effectList.Count) {
				GameObjectOperator.SetGameObjectUnActive(EffectLbls[i].gameObject);
			}
			else {
				GameObjectOperator.SetGameObjectActive(EffectLbls[i].gameObject);
				EffectAndNum eaen = effectList[i];		
				EffectLbls[i].text = CDataMgr.GetPublicEffectString(eaen.EffectId) + 
													 ColorOperation.MakeGreenColor(" +" + eaen.EffectNum);
			}
		}
	}

	private void RefreshPokers()
	{
		if (m_PokerGroupModel == null) {
			return;
		}

		// All pooled cells are hidden first. If the previous group had five cards and this one has
		// three, cells 0 to 2 are shown again and cells 3 and 4 stay hidden.
		for (int i = 0; i < mPokerCellList.Count; ++i)
		{
			if (mPokerCellList[i].gameObject != null) {
				GameObjectOperator.SetGameObjectUnActive(mPokerCellList[i].gameObject);	//UIPoker
			}
		}

		UILineFlowLayout flow_layout = GameObjectOperator.GetOrAddComponent<UILineFlowLayout>(PokerParent);
		flow_layout.childrens = new List<UILineFlowLayoutChild>();

		GameObject ItemSource = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerPrefabPath), typeof(GameObject));		
		List<int> NeedPokers = m_PokerGroupModel.NeedPokers;
		for (int i = 0; i < NeedPokers.Count; ++i)
		{
			// The pool grows only when this group needs more cards than any group shown before.
			if (i >= mPokerCellList.Count) {
				GameObject pokerCell = NGUITools.AddChildNotLoseScale (PokerParent, ItemSource);
				InitDragObject(pokerCell);

				pokerCell.transform.localPosition = FirstPokerPos;
				pokerCell.transform.localScale = PokerDefaultScale;

				PokerCell pokerComp = GameObjectOperator.GetOrAddComponent<PokerCell>(pokerCell);
				mPokerCellList.Add(pokerComp);				//UIPoker

			}
			else {
				GameObjectOperator.SetGameObjectActive(mPokerCellList[i]);
			}
			
			mPokerCellList[i].IsMaskWhenNotHave = true;				//UIPoker
			mPokerCellList[i].SetPokerInfo(NeedPokers[i], false);
			flow_layout.childrens.Add(new UILineFlowLayoutChild(mPokerCellList[i].transform, false));
		}
		
		// The counter is set to 5 here, not added to as the left page does.
		flow_layout.mRefreshCount = 5;
	}

	private void InitDragObject(GameObject go)
	{		
		UIDragObject drag_obj = GameObjectOperator.GetOrAddComponent<UIDragObject>(go);
		// Drag scale (1,0,0) lets the row move only along x.
		drag_obj.scale = new Vector3(1,0,0);									//拖拽
		drag_obj.restrictWithinPanel = true;
		drag_obj.target = PokerParent.transform;
		
		// The collider lets each card receive the touches that drive the drag.
		NGUITools.AddWidgetCollider(go);
	}

	private void ClearUI()
	{
		GroupNameLbl.text = string.Empty;
		ProgressLbl.text = string.Empty;
		ProgressSlider.sliderValue = 0;
		GroupDescLbl.text = string.Empty;
		
		for (int i = 0; i < EffectLbls.Length; ++i)
		{
			EffectLbls[i].text = string.Empty;
			GameObjectOperator.SetGameObjectUnActive(EffectLbls[i].gameObject);
		}	
	}

	void OnLeftBtn()
	{
		TweenPosition tp = GameObjectOperator.GetOrAddComponent<TweenPosition>(PokerParent);
		tp.callWhenFinished = "OnTweenPositionFinish";
		tp.eventReceiver = this.gameObject;
		// TweenPosition.Begin drives this same component on PokerParent, so it keeps the finish
		// callback and receiver set here.
		tp.enabled = false;
		
		Vector3 pos = PokerParent.transform.localPosition;
		pos.x -= 126;
		TweenPosition.Begin(PokerParent, 0.2f, pos);
	}

	void OnRightBtn()
	{
		TweenPosition tp = GameObjectOperator.GetOrAddComponent<TweenPosition>(PokerParent);
		tp.callWhenFinished = "OnTweenPositionFinish";
		tp.eventReceiver = this.gameObject;
		tp.enabled = false;

		Vector3 pos = PokerParent.transform.localPosition;
		pos.x += 126;
		TweenPosition.Begin(PokerParent, 0.2f, pos);
	}

	void OnTweenPositionFinish()
	{
		// If the row overshoots the panel after a 126-unit step, ConstrainTargetToBounds moves it
		// back within the panel's bounds.
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mPanel.cachedTransform, PokerParent.transform);
		mPanel.ConstrainTargetToBounds(PokerParent.transform, ref b, false);	
	}
}
