/*
 * Keeps this object visible only while the award count is positive and mAward is itself active.
 * OnEnable and OnAwardStatus apply the same rule.
 */
using UnityEngine;

public class AwardCircleEffect : MonoBehaviour {
	public GameObject mAward;
	// Use this for initialization
	void Awake () {
	}
	
	void OnEnable()
	{
		if(Client.awardNumber > 0)
		{
			if (mAward.activeSelf) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	void OnDestroy () {
	}
	void OnAwardStatus(int number)
	{
		if(number > 0)
		{
			if (mAward.activeSelf) {
				gameObject.SetActive(true);
			} else {
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
