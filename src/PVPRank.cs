/*
 * Holds rank row items; its OnEnable has an empty body.
 */
using UnityEngine;

public class PVPRank : MonoBehaviour
{
	
	public PVPRankItem[] items;
	
	void  OnEnable()
	{
	}
}
