/*
 * Receives native voice-chat callbacks as strings. It remembers each recording's length by id when
 * the recording finishes and reports that length to Client once the upload succeeds. Playback
 * callbacks mute the background music and then restore it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HeroVoiceChatCallbackReceiver : MonoBehaviour
{
    /// <summary>
    /// Maps a recording id to its length in seconds; onRecordFinish fills it and onUploadFinish
    /// reads it.
    /// </summary>
    Dictionary<string, int> mVoiceIdToLength = new Dictionary<string, int>();
    private void onRecordStart(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }

        Debug.LogWarning("onRecordStart : " + msg);
    }

    private void onRecordFinish(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }

        Debug.LogWarning("onRecordFinish : " + msg);
        // Expects "id:seconds", so "abc:12" stores 12 under "abc", "abc:x" stores 0, and "a:b:c"
        // is ignored.
        string[] array = msg.Split(':');
        if (array.Length != 2)
        {
            return;
        }

        // The first length recorded for an id is kept, and later finish messages for that id
        // change nothing.
        if (mVoiceIdToLength.ContainsKey(array[0]))
            return;

        int nSeconds = 0;
        if (int.TryParse(array[1], out nSeconds))
            mVoiceIdToLength.Add(array[0], nSeconds);
        else
            mVoiceIdToLength.Add(array[0], 0);
    }
    private void onUploadFinish(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        Debug.LogWarning("onUploadFinish : " + msg);
        string[] array = msg.Split(':');
        // Reports only when the second field is exactly "0" and a length was recorded for the id;
        // any other message is just logged.
        if (array.Length == 2 && array[1].Equals("0") && mVoiceIdToLength.ContainsKey(array[0]))
        {
            Client.DoVoiceChatUploadFinish(array[0], mVoiceIdToLength[array[0]]);
        }
    }

    private void onPlayerStart(string msg)
    {
        // Background music is silenced for as long as a clip plays.
        BackMusic.Instance.SetSourseVol(0.0f);
    }

    private void onPlayerFinish(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        // Clears the current record, stops native playback, and restores the music volume from the
        // system config.
        RecordCellResponse.NowPlayRecord = null;
        Debug.LogWarning("onPlayerFinish : " + msg);
        Singleton<HeroVoiceChat>.Instance.StopPlay();
        BackMusic.Instance.SetSourseVol(Singleton<Client>.Instance.systemConfig.Backmusic);
    }
}
