/*
 * Keeps one persistent audio object that plays background music on one AudioSource and short
 * effect sounds on a second. Play loads the music clip asynchronously through the bundle manager.
 * When the callback arrives, it stops and unloads the previous clip, then starts the new one.
 * Update replays the track whenever looping was requested and playback has ended. Short sounds
 * come from an already loaded asset when one exists; otherwise the bundle and its dependencies are
 * loaded and the lookup is retried once in the callback. Awake must run before any play call,
 * because it creates both sources.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackMusic : MonoBehaviour
{
    AudioClip mClip;
    string mClipName;
    AudioSource mSource;
    AudioSource mShortSoundSource;

    bool mLoop;

    /// <summary>
    /// The first instance to wake becomes the singleton. Any later copy destroys its whole
    /// GameObject and does nothing else.
    /// </summary>
    static BackMusic mInstance = null;
    public static BackMusic Instance { get { return mInstance; } }

    void Awake()
    {
        if (mInstance != null && mInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        mInstance = this;
        DontDestroyOnLoad(gameObject);

        // 根据策划需求修改 挂载两个source
        mSource = gameObject.AddComponent<AudioSource>();
        mShortSoundSource = gameObject.AddComponent<AudioSource>();

        gameObject.AddComponent<AudioListener>();

        // Only the effects source is muted when the saved preference is "Off"; the music source is
        // left as it is.
        string music = PlayerPrefs.GetString("Music_Effect");
        if (!string.IsNullOrEmpty(music) && music.Equals("Off"))
        {
            mShortSoundSource.mute = true;
        }
    }

    public void Init()
    {
		string musicPath = "Assets/Music/background/DungeonDefense_MainTheme.mp3";
		Play(musicPath, true);
    }

    public void Play(string music, bool loop)
    {
        // A request for the name already current is skipped, so repeated Init calls don't restart
        // the track. mClipName is set only inside the callback, so two calls for the same new path
        // made before it arrives both start a load.
        if (!string.IsNullOrEmpty(music) && mClipName != music)
        {
			Client.Instance.BundleManager.DownLoadMp3(music, delegate(Object obj, object userData) {

					// Unity's overloaded equality makes this true once the component has been
					// destroyed while the load was pending.
					if (this == null || gameObject == null)
					{
						return;
					}
					
					Stop();
					
					AudioClip cl = obj as AudioClip;
					
					if (cl != null)
					{
						mClip = cl;
						// The name comes back as userData, which is the music path passed as the
						// last argument of the load call.
						mClipName = userData as string;
						mSource.clip = mClip;
						// mLoop is read every frame by Update to decide whether to replay the
						// clip.
						mLoop = loop;
						mSource.volume = Client.Instance.systemConfig.Backmusic;
						mSource.Play();
					}
				}, music);
			}
    }

    public void PlayShortSound(string audioPath)
    {
        if (string.IsNullOrEmpty(audioPath))
        {
            return;
        }
		// An already loaded asset plays at once. Otherwise the bundle is loaded, and the callback
		// retries the lookup once and silently gives up if the clip is still missing.
		if(!TryPlayShortSoundWithPath(audioPath))
		{
            Client.Instance.BundleManager.DownLoadBundlesAndDependency(
				audioPath,
				delegate (object obj) {
					TryPlayShortSoundWithPath(audioPath);
				},
				null
            );
		}
    }

    public void PlayShortSound(AudioClip clip)
    {
        if (clip != null)
        {
            PlayShortSound_Impl(clip);
        }
    }

    bool TryPlayShortSoundWithPath(string audioPath)
    {
        AudioClip tmpClip = Client.Instance.BundleManager.GetAsset(audioPath) as AudioClip;
        if (tmpClip != null)
        {
            PlayShortSound_Impl(tmpClip);
            return true;
        }

        return false;
    }

    private void PlayShortSound_Impl(AudioClip clip)
    {
        // Effect volume is read from the system config on every play, so a settings change applies
        // to the next effect.
        mShortSoundSource.volume = Client.Instance.systemConfig.Volume;
        // When a battle scene controller exists, playback goes through its shot manager instead of
        // calling PlayOneShot directly.
        if (SceneControl.mSelf != null)
        {
            SceneControl.mSelf.BattleAudioShotManager.PlayOneShot(mShortSoundSource, clip);
        }
        else
        {
            mShortSoundSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 公共接口，播放UIShake(播放UI震动)的音效
    /// </summary>
    public static void PlayUIShake(UIShake shake)
    {
        if (shake == null)
		{
			return;
		}
        List<string> tmpList = new List<string>()
		{
			"Assets/Resources/Music/Summary/item_down.wav"
		};
        // The shake object travels as userData and is recovered in OnShakeCallback once the sound
        // bundle is loaded.
        Client.Instance.BundleManager.DownLoadBundlesAndDependency(
		   tmpList,
		   new BundleManager.DownLoadCallBack(OnShakeCallback),
		   shake
        );
    }

    private static void OnShakeCallback(object userData)
    {
        if (userData == null)
        {
            return;
        }

        UIShake shakeItem = userData as UIShake;

		if(shakeItem != null)
		{
			shakeItem.Shake();
	        // The shake starts first. The clip is then loaded from the bundle and played through
	        // NGUI at the effect volume from Helper.
	        AudioClip clip = Client.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/item_down.wav", string.Empty, true, typeof(Object)) as AudioClip;
	        NGUITools.PlaySound(clip, Helper.GetMusicEffectVal());
	    }
    }

    public void Stop()
    {
        // Clearing the name lets a later Play with the same path start it again.
        mClipName = string.Empty;
        mSource.Stop();
        mSource.clip = null;


        if (mClip != null)
        {
            // The clip's data is released before the reference is dropped; mClip being null
            // afterwards also stops Update from replaying.
            Resources.UnloadAsset(mClip);
        }
        mClip = null;
    }


    public void SetSourseVol(float val)
    {
        if (mSource != null)
        {
            mSource.volume = val;
        }
    }


    public void SetLisetnerMute(bool state)
    {
        // AudioListener.volume is global, so this silences both sources and every other sound in
        // the scene.
        AudioListener.volume = state ? 0 : 1;
    }

    void Update()
    {
        // Looping is done here each frame rather than through AudioSource.loop; only Stop, which
        // nulls mClip, ends it.
        if (mClip != null && !mSource.isPlaying && mLoop == true)
        {
            mSource.Play();
        }
    }
}
