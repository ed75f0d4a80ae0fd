/*
 * Each radio button stores its index as user_data. OnRadioBtnClick hides the page that was open
 * and shows the chosen one, and enabling the object selects tab 0.
 */
using UnityEngine;

public class MercenarySkillTap : MonoBehaviour 
{
	public GameObject[] UIPages;
	public UIRadioButton[] UIChangeTaps;
	private int currentOpenPage = -1;
	
	void OnEnable()
	{
		for (int i = 0; i < UIChangeTaps.Length; ++i)
		{
			UIChangeTaps[i].user_data = i;
		}
		OnRadioBtnClick(0);
	}
	
	void OnRadioBtnClick(object obj)
	{
		int nPageIdx = (int)obj;
		if (currentOpenPage != nPageIdx)
		{
			if ((currentOpenPage < UIPages.Length) && currentOpenPage >= 0)
			{
				UIPages[currentOpenPage].SetActive(false);
			}
			
			currentOpenPage = nPageIdx;
			
			UIPages[nPageIdx].SetActive(true);
		}
	}
}
