/*
 * Plays voice records by id. The static NowPlayRecord is shared by every cell, so one record plays
 * at a time. Clicking the playing cell stops it. Clicking another stops the current one, and
 * WaitToPlay re-runs OnClick a frame later, when NowPlayRecord is null, so it starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class RecordCellResponse : MonoBehaviour
{
	public UILabel VoiceInfoLbl;
	public string RecordId { get; set; }
	public static string NowPlayRecord;

	void OnClick()
	{
		if (string.IsNullOrEmpty(RecordId)) return;
		Debug.LogWarning("OnClick To Play : " + RecordId);
		if (string.IsNullOrEmpty(NowPlayRecord))
		{
			Debug.LogWarning("Start Play");
			Singleton<HeroVoiceChat>.Instance.StartPlay(RecordId, (int)RecordChannelType.NewRole);
			NowPlayRecord = RecordId;
		}
		else if (RecordId.Equals(NowPlayRecord))
		{
			Debug.LogWarning("Stop Play");
			Singleton<HeroVoiceChat>.Instance.StopPlay();
			NowPlayRecord = null;
		}
		else
		{
			Debug.LogWarning("Stop Play Others The Play This");
			Singleton<HeroVoiceChat>.Instance.StopPlay();
			NowPlayRecord = null;
			StartCoroutine(WaitToPlay());
		}
	}

	IEnumerator WaitToPlay()
	{
		yield return 0;
		OnClick();
	}
}
