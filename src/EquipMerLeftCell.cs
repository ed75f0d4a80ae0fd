/*
 * Holds scene references for one mercenary entry in a list and starts it with an empty object
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipMerLeftCell : MonoBehaviour {
	public UIDragObject m_dragObj;
	public UIButtonMessage m_msg;

	public UILabel m_lable;

	public int m_merSlotID;

	public List<GameObject> cellList;

	// Use this for initialization
	void Start () {
		cellList = new List<GameObject>();
	}
}
