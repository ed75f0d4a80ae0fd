/*
 * Plain data record holding an ID, a friend count and an item id.
 */
using UnityEngine;

public class FriendsInviteData {

	public int ID;

	public int FriendsNum;

	public int ItemId;
}
