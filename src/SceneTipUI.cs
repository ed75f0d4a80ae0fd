/*
 * Drives a scene HUD tip that shows either the remaining time or the killed/total monster count,
 * read each frame from SceneControl.mSelf, and hides its parent object once the scene ends or the
 * tip is disabled.
 */
using UnityEngine;

public class SceneTipUI : MonoBehaviour
{
	public ESceneTipType SceneTipType;
	public UILabel TipText;
	public UILabel TipValue;

	/// <summary>
	/// Latches once the countdown reaches zero, so the time-over handler runs only once.
	/// </summary>
	private bool currentTime = false;
	public bool CurrentTime { get { return currentTime; } }	

	void Update()
	{
		if (SceneControl.mSelf.IsEnd)
		{
			DisActiveParent ();
			return;
		}

		if (SceneTipType == ESceneTipType.Time)
		{
			float time = SceneControl.mSelf.TotalTime - SceneControl.mSelf.UseTime;
            
			time = time < 0 ? 0 : time;
            
			// At most one handler is picked by scene type; scenes matching none still set the
			// latch.
			if (time == 0 && currentTime == false )
			{
				if (Client.CurrentScene.PvpType == 7)//护送商车
				{
					Client.DoOnTimeOver(time);
				}
				else if (Client.CurrentScene.PvpType == 8)//劫商护送
				{
					Client.DoConvoyTimeOver(time);
				}
				else if (Client.CurrentScene.PveOne_Type == 18)//神魔挑战
				{
					Client.DoChallengeTimeOver(time);
				}
				else if (Client.CurrentScene.PveMoreType == 5)//浮空塔
				{
					Client.DoBalanceTowerTimeOver(time);
				}
				currentTime = true;
			}
			SetTime(time);
		}
		else if (SceneTipType == ESceneTipType.KillCount)
		{
			int DeathMonsterCount = SceneControl.mSelf.DeathMonsterCount;
            
			int totalCount = SceneControl.mSelf.TotalMonsterCurScene;
            
			SetKillCount(DeathMonsterCount, totalCount);
		}
	}

	public void SetTime(float time)
	{
		// The float is truncated to milliseconds; e.g. 75.456 s gives 75456 ms, which is 1 minute,
		// 15 seconds and 456 ms, shown as 01'15"45.
		int totalMillseconds = (int)(time * 1000);
		int minutes = totalMillseconds/60000;
		int seconds = (totalMillseconds%60000)/1000;
		int millseconds = (totalMillseconds%60000)%1000;

		string msg = string.Empty;

		if(minutes < 10)
			msg += "0" + minutes.ToString() + "'";
		else
			msg += minutes.ToString()+ "'";

		if(seconds < 10)
			msg += "0" + seconds.ToString() + "\"";
		else
			msg += seconds.ToString() + "\"";

        if (millseconds >= 100)
            millseconds = millseconds / 10;

		if(millseconds < 10)
			msg += "0" + millseconds.ToString();
		else
			msg += millseconds.ToString();

		TipValue.text = msg;
	}

	public void SetKillCount(int killCount, int totalCount)
	{
		string msg = string.Empty;
		// Pads single digits on both sides, e.g. 3 of 12 shows as 03 / 12.
		if(killCount < 10)
			msg = "0" + killCount + " / ";
		else
			msg = killCount + " / ";

		if(totalCount < 10)
			msg = msg + "0" + totalCount;
		else
			msg = msg + totalCount;

		TipValue.text = msg;
	}
	
	void OnDisable()
	{
		DisActiveParent ();
	}

	void DisActiveParent()
	{
			gameObject.transform.parent.gameObject.SetActive (false);
	}

	public enum ESceneTipType
	{
		KillCount,
		Time
	}
}
