/*
 * Manages the buy-time panel state. On the first check, if no summary result UI exists, it adds
 * the SceneThroughBuyTimeUI prefab and sets IsBuyingTime. While that flag holds, each check
 * enables common protection, pauses the scene and returns true.
 */
using UnityEngine;
using net_protocol;

public class SceneThroughBuyTimeController  {

	 public bool IsBuyingTime ;
	 public bool FirstLoadBuyTimeUI ;

	 public SceneThroughBuyTimeController(){
		IsBuyingTime = false;
		FirstLoadBuyTimeUI = true;
	}

	public bool CheckAndHandleBuyTime(){
		if (FirstLoadBuyTimeUI) {
			if (SceneControl.mSelf.SummaryResultUI == null) {
                GameObject SceneThroughBuyTime = SceneControl.mSelf.GetPrefab("Prefab/UI/Summary/SceneThroughBuyTimeUI");
                NGUITools.AddChild(SceneControl.mSelf.CenterObj, SceneThroughBuyTime);
                IsBuyingTime = true;
			}
			FirstLoadBuyTimeUI = false;
		}
        if (IsBuyingTime)
        {
            SceneControl.mSelf.SetAllCommonProtect(true);
            SceneControl.mSelf.Pause();
            return true;
        }
        return false;
	}

}
