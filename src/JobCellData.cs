/*
 * Plain data for one job cell, including avatar parts and camera offset.
 */
using UnityEngine;

public class JobCellData
{
	public int ID;

	public int ActiveCost;

	public int TransferCost;

	public string Name;

	public string sbody;

	public string swepon;

	public float zoom;

	public int posX;

	public int posY;

	public bool isNewOccu;
}
