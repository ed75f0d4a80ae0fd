/*
 * Holds one reward entry: an item identifier and its quantity.
 */
using UnityEngine;

public class RewardsData
{
	public int ItemID;
	public int ItemNum;
}
