/*
 * Builds the revenge list by loading the cell prefab from Resources and adding one
 * ConvoyRevengeCell per battle result under CellList, with each cell's drag moving the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

using net_protocol;

public class ConvoyRevengeUI : MonoBehaviour {

	public GameObject CellList;
	
	string path="NewUI/NewUIPrefabs/Convoys/ConvoyRevengeCell";
	public void SetData(List<PBBattleResult> list){
		if(list==null)
			return ;
		GameObject cellPrefab=Resources.Load(path,typeof(GameObject)) as GameObject ; 
		
		float x=0;
		float space=110f;
		float cellStartY=-84f;
		for(int i=0;i<list.Count;i++)
		{
			GameObject obj=NGUITools.AddChild(CellList,cellPrefab) ;
			UIDragObject cellDrag = obj.GetComponent<UIDragObject>();
			if (cellDrag != null)
			{
				cellDrag.target = CellList.transform;
			}
			
			ConvoyRevengeCell cell=obj.GetComponent<ConvoyRevengeCell>();
			if(cell!=null)
				cell.Data=list[i];
			// y = 110 - 84 * i, so rows sit at 110, 26, -58 and so on, all at x 0.
			cell.transform.localPosition=new Vector3(x,space+cellStartY*(i),0);
		}
	}
	
	void OnClose(){
		GameObject.Destroy(this.gameObject);
	}
}
