/*
 * Limits how many one-shot sounds run at once. PlayOneShot queues a request unless playing plus
 * waiting shots have reached the configured maximum, or the same clip is already waiting. Update
 * is called with the elapsed time. It counts down each playing shot's remaining time, drops
 * finished ones, and on every third call dequeues and plays at most one waiting shot.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// FPS过低时，或者同时大量播放音效使CS通讯缓存溢出，导致战斗中确定性运算FPS降低，所以要控制战斗中同时播放音效的数量
/// </summary>
public class BattleAudioShotManager
{
    private Queue<AudioShotContent> mWaitingPlayAudioShotContentQueue = new Queue<AudioShotContent>();
    /// <summary>
    /// Remaining play time in seconds for each started shot; entries are not tied to a source or
    /// clip.
    /// </summary>
    private List<float> mPlayingAudioShotTimeList = new List<float>(20);
    /// <summary>
    /// Update calls since the last release attempt; reset after the third.
    /// </summary>
    private int mFrameCounting;
    struct AudioShotContent
    {
        public AudioSource AudioSrc;
        public AudioClip Clip;
    }

    public int PlayingCount
    {
        // Waiting shots are counted too, so queued requests also use up the cap.
        get { return mPlayingAudioShotTimeList.Count + mWaitingPlayAudioShotContentQueue.Count; }
    }

    public void PlayOneShot(AudioSource audioSrc, AudioClip clip)
    {
        // Requests over the cap are dropped, not deferred.
        if (PlayingCount >= Client.PerformanceManager.MaxBattleAudioShotCount)
        {
            return;
        }

        // Only the queue is checked for duplicates, so a clip that is already playing can be
        // queued again.
        foreach (AudioShotContent waitingContent in mWaitingPlayAudioShotContentQueue)
        {
            if (waitingContent.Clip == clip)
            {
                return;
            }
        }

        AudioShotContent aContent = new AudioShotContent();
        aContent.AudioSrc = audioSrc;
        aContent.Clip = clip;
        mWaitingPlayAudioShotContentQueue.Enqueue(aContent);
    }

    public void Update(float deltaTime)
    {
        for (int i = 0; i < mPlayingAudioShotTimeList.Count; i++)
        {
            mPlayingAudioShotTimeList[i] -= deltaTime;
        }

        mPlayingAudioShotTimeList.RemoveAll(DelPlayDoneShot);

        mFrameCounting += 1;
        // The counter goes 1, 2, 3, so a release is tried on every third Update, whether or not
        // anything is waiting.
        if (mFrameCounting > 2)
        {
            if (mWaitingPlayAudioShotContentQueue.Count > 0)
            {
                PlayOneShot_Impl(mWaitingPlayAudioShotContentQueue.Dequeue());
            }

            mFrameCounting = 0;
        }
    }

    private void PlayOneShot_Impl(AudioShotContent content)
    {
        content.AudioSrc.PlayOneShot(content.Clip);
        // For example, a 1.2 s clip is counted as playing until 1.25 s of deltaTime has been
        // summed.
        mPlayingAudioShotTimeList.Add(content.Clip.length + 0.05F);
    }

    private static bool DelPlayDoneShot(float time)
    {
        if (time <= 0F)
        {
            return true;
        }

        return false;
    }
}
