/*
 * Base class for bag windows that show a fixed number of rows in a child TableViewController.
 * Start loads the row prefab, makes sure it carries the row component named by
 * GetRowCellComponentType, and feeds rows 0 to RowCount-1 as data. Subclasses override the two
 * virtual getters to swap the prefab or the row type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BaseBag : MonoBehaviour 
{
    protected TableViewController mTableViewCtrl;
    public int RowCount = 22;
	private string RowCellPrefabPath = "NewBaseBags/BaseRowCell";
	protected virtual string GetRowCellPrefabPath()
	{
		return UIPrefabDummy.GetNewUIPrefabPath(RowCellPrefabPath);
	}

    protected virtual Type GetRowCellComponentType()
    {
        return typeof(BaseBagRowCell);
    }

	protected virtual void Start() 
    {
        
        InitTableView();
    }
	

    private void InitTableView()
    {
        mTableViewCtrl = gameObject.GetComponentInChildren<TableViewController>();
        // The template cell is parented under the table and then deactivated, so it serves as a
        // template rather than showing as a row.
        mTableViewCtrl.CellPrefab = GetRowCellPrefab();

        var row_indexs = new List<int>();
        for (int i = 0; i < RowCount; i++)
        {
            row_indexs.Add(i);
        }

        mTableViewCtrl.SetDataSources(row_indexs);
    }

    private GameObject GetRowCellPrefab()
	{
		GameObject prefab = (GameObject)Resources.Load(GetRowCellPrefabPath(), typeof(GameObject));
		GameObject cell = NGUITools.AddChildNotLoseScale(mTableViewCtrl.gameObject, prefab);
        Component comp = cell.GetComponent(GetRowCellComponentType());
        if (comp == null)
        {
            cell.AddComponent(GetRowCellComponentType());
        }

        GameObjectOperator.SetGameObjectUnActive(cell);
		return cell;
    }
}
