/*
 * Fills one rule row by writing the three strings into its labels and switching on star objects by
 * count.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GhostTameRuleCell : MonoBehaviour {
	public UILabel Lbl_Star;
	public UILabel Lbl_SkillLevel;
	public UILabel Lbl_SkillAdd;
	public GameObject[] stars;
	// Use this for initialization
	void Start () {
	
	}

	public void SetCellData(string star,string skillLevel,string skillAdd,int starNum)
	{
		Lbl_Star.text= star;
		Lbl_SkillLevel.text= skillLevel;
		Lbl_SkillAdd.text= skillAdd;
		for (int i = 0; i < stars.Length; i++)
		{
			// Only the first starNum stars are activated. The others are never switched off here.
			if (i < starNum)
			{
				GameObjectOperator.SetGameObjectActive(stars[i]);
			}
		}
	}

}
