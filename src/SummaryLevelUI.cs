/*
 * Plays a level-award reveal in stages. Enabling shows the title image, then the level image
 * chosen by AwardLevel, then a shake with sound. After that comes a number roll up to
 * LevelAwardNum or, with no award, an immediate OnNumRollDone message to the grandparent.
 * GotoResult jumps to the end by disabling each tween and calling the stages itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class SummaryLevelUI : MonoBehaviour
{
    public GameObject LevelImage;
    public GameObject TextContainer;
    public List<GameObject> LevelGoList = new List<GameObject>();
    public GameObject LevelContainer;
    public TweenNumRoll NumRoll;
    public UIShake ShakeComp;

    public long LevelAwardNum { get; set; }
    public int AwardLevel { get; set; }

    public bool isGotoResult = false;
    private void OnTitleImageDone()
    {
        LevelContainer.SetActive(true);
        // AwardLevel is one-based: level 1 shows LevelGoList[0], so it must lie between 1 and the
        // list's count.
        LevelGoList[ AwardLevel - 1 ].SetActive(true);
    }

    private void OnLevelImageDone()
    {
        ShakeAndSound();

        if (LevelAwardNum > 0)
        {
            TextContainer.SetActive(true);
        }
        else
        {
            // DontRequireReceiver lets this pass silently when nothing handles OnNumRollDone.
            transform.parent.parent.SendMessage("OnNumRollDone", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnTextMoveDone()
    {
        NumRoll.RequireNum = LevelAwardNum;
        NumRoll.enabled = true;
    }

    private void OnLevelImageShake()
    {
        ShakeAndSound();
    }

    void OnEnable()
    {
        LevelImage.SetActive(true);
    }

	private void ShakeAndSound()
	{
		ShakeComp.Shake();
		var clip = Singleton<Client>.Instance.BundleManager.GetAsset(SummaryUI.ItemDownSoundPath) as AudioClip;
		if(null != clip)
		{
			NGUITools.PlaySound(clip, Helper.GetMusicEffectVal());
		}
	}

    public void GotoResult()
    {
        LevelImage.GetComponent<TweenScale>().enabled = false;
        OnTitleImageDone();

        LevelGoList[ AwardLevel - 1 ].GetComponentInChildren<TweenScale>().enabled = false;
        OnLevelImageDone();

        TextContainer.GetComponent<TweenPosition>().enabled = false;
        if (LevelAwardNum > 0)
        {
            OnTextMoveDone();
            // With the roll already enabled, a 0.01 s duration makes the number land almost at
            // once.
            NumRoll.duration = 0.01f;
        }

        ShakeComp.gameObject.GetComponent<SummaryUIWin>().PrizeTitleImage.GetComponent<TweenScale>().enabled = false;
        ShakeComp.gameObject.GetComponent<SummaryUIWin>().isGotoResult = true;
        ShakeComp.gameObject.GetComponent<SummaryUIWin>().OnAddItem();
    }
}
