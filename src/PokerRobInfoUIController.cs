/*
 * Fills a list panel with one prefab cell for each seize message in a server reply, stacked under
 * CellParent by a vertical flow layout.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PokerRobInfoUIController : MonoBehaviour
{
	public GameObject CellParent;
	
	string RobInfoCellPath = "HeroPoker/RobInfoCell";

    public GameObject ScrollSprite;
	
	void OnEnable()
	{

	}

	void OnClose()
	{
		// Destroys the whole panel object, not just this component.
		UnityEngine.GameObject.Destroy(this.gameObject);
	}

    //设置抢夺列表

    public void SetRobInfoList(S2CRoleRelicsSeizeMessage robInfo)
    {        
        // A null or empty reply leaves any cells already under CellParent untouched.
        if (robInfo == null || robInfo.relicsSeizeMessage == null || robInfo.relicsSeizeMessage.Count == 0)
        {
            return;
        }
        
        UILineFlowLayout ricsLayout = GameObjectOperator.GetOrAddComponent<UILineFlowLayout>(CellParent);
        
        // The layout's child list is replaced, so only cells added in this call are registered
        // with it.
        ricsLayout.childrens = new List<UILineFlowLayoutChild>();
        
        ricsLayout.Style = LineFlowLayoutStyle.Vertical;
        
        GameObject cellPrefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(RobInfoCellPath), typeof(GameObject)) as GameObject;

        for (int i = 0; i < robInfo.relicsSeizeMessage.Count; i++)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(CellParent, cellPrefab, null);
            
            ricsLayout.childrens.Add(new UILineFlowLayoutChild(cell.transform, false));

            // The prefab must carry at least two UIDragObject components: the first drags the cell
            // list and the second drags the scroll sprite.
            UIDragObject[] draggers = cell.GetComponents<UIDragObject>();
            draggers[0].target = CellParent.transform;
            draggers[1].target = ScrollSprite.transform;
            
            RobInfoCell robinfocell = cell.GetComponent<RobInfoCell>();
            robinfocell.SetRobInfo(robInfo.relicsSeizeMessage[i]);
        }

        ricsLayout.mRefreshCount = 5;
    }
}
