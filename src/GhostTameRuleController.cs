/*
 * Builds, on Start, one rule row per GhostColor record: it loads the rule cell prefab, parents
 * each copy under ParentGo, stacks the rows 35 units apart and stores each in Cells under a
 * 1-based index. ShouldCellVisible then activates rows that fall within the panel's clip height
 * and deactivates those outside it, except the first and last few.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GhostTameRuleController : MonoBehaviour
{

	public GameObject ParentGo;
	public UIPanel panel;
	private Dictionary<int, GameObject> Cells = new Dictionary<int, GameObject>();
	// Use this for initialization
	void Start () {
		InitRuleList();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void InitRuleList()
	{
		for (int i = 0; i < CDataMgr.GhostColor.GetRecordCount(); i++)
		{
			var mRecord = CDataMgr.GhostColor.GetDataByNumber(i);
			if (mRecord!=null)
			{
				var star = mRecord.GetData<int>(WDB_GhostColor.StarNum);
				var skillLevel = WDB_GhostColor.GetSkillColorName(star);
				// Integer division drops the fraction, so a MinAddRate of 1550 shows as "15%".
				var skillAdd = (mRecord.GetData<int>(WDB_GhostColor.MinAddRate) / 100) + "%";

				CreateListCell(i+1, string.Empty, skillLevel, skillAdd, star);
			}
		}
	}

	private void CreateListCell(int idx,string StarStr,string skillLevel,string skillAdd,int starNum)
	{
		GameObject go_CellPrefab = Resources.Load("Prefab/UI/Ghost/GhostTameRuleCell", typeof(GameObject)) as GameObject;
		if (go_CellPrefab != null)
		{
			Transform prefabTrans = go_CellPrefab.transform;
			GameObject go_Child = (GameObject)GameObject.Instantiate(go_CellPrefab, prefabTrans.position,prefabTrans.rotation);
			if (go_Child != null)
			{
				go_Child.transform.parent = ParentGo.transform;
				// Rows are spaced by their index: idx 1 gives y 70, idx 3 gives y 0 and idx 5
				// gives y -70.
				go_Child.transform.localPosition = new Vector3(go_Child.transform.localPosition.x, -(idx-3)*35, 0);
				go_Child.transform.localScale = new Vector3(1,1,1);
				//拖动列表项时，使其父类随着上下拖动
				go_Child.GetComponent<UIDragObject>().target = ParentGo.transform;
				var cell = go_Child.GetComponent<GhostTameRuleCell>();
				if (cell!=null)
				{
					cell.SetCellData(StarStr, skillLevel, skillAdd,starNum);
				}
				Cells.Add(idx, go_Child);
			}
		}
	}

	private void OnCloseRule()
	{
		this.gameObject.SetActive(false);
	}


	public void ShouldCellVisible()
	{
		foreach (var item in Cells)
		{
			// Subtracts a 17-unit half row height and the half clip height from the row's distance
			// to the panel centre. With a clip height of 300, a row at y -140 gives 140-17-150 =
			// -27, so it counts as visible.
			float min_y = Mathf.Abs(panel.transform.InverseTransformPoint(item.Value.transform.position).y) - 17 - panel.clipRange.w / 2;

			if (min_y<=0)
			{
				if (item.Value.active == false)
				{
					item.Value.SetActive(true); 
				}
			}
			else
			{
				// Keys 1 to 5 and keys from Count-5 upward stay as they are even when out of view.
				if (item.Key <= 5 || item.Key >= Cells.Count - 5)//首尾的几个不隐藏
				{
					continue;
				}
				else
				{
					if (item.Value.active)
					{
						item.Value.SetActive(false); 
					}
				}
			}
		}
	}

}
