/*
 * WaveEffect starts a tween in Start that moves its object 10 units up in local space and back,
 * endlessly, over half a second each way. ActiveUI turns AwakeObj on, either in Awake when
 * WaitTime is zero or less, or in Update once WaitTime has counted down. After that it disables
 * itself. OnActive asks the bundle manager for an audio file. Its callback then plays that sound
 * at the effect volume and shows Obj.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 带波动标签
/// </summary>
public class WaveEffect : MonoBehaviour
{
    TweenPosition tp;

    void Start()
    {
        Vector3 v = transform.localPosition;
        // The target is 10 units above the starting local position. The ping-pong loop swings the
        // object between the two points.
        v.y += 10;
        Wave(v);
    }

    public void Wave(Vector3 pos)
    {
        tp = TweenPosition.Begin(gameObject, 0.5f, pos);
        tp.method = UITweener.Method.Linear;
        tp.style = UITweener.Style.PingPongLoop;
    }
}

public class ActiveUI : MonoBehaviour 
{
    public GameObject Obj;
    public GameObject AwakeObj;
    public float WaitTime;

	void Awake() 
    {
	    if (WaitTime <= 0f)
        {
            if (AwakeObj != null) AwakeObj.SetActive(true);
            // Disabling the component stops Update, so a zero wait skips the countdown entirely.
            enabled = false;
        }
    }
	
	void OnActive() 
    {
        if (Obj != null)
        {
            List<string> list = new List<string>();
            list.Add("Assets/Resources/Music/Summary/light_short.wav");
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(list, OnActiveCallBack, null);
        }
    }

    void OnActiveCallBack(object userData)
    {
        // The download completes later, possibly after this object was destroyed. Unity's
        // overloaded equality reports destroyed objects as null, so the callback exits instead of
        // touching Obj.
        if (this == null || gameObject == null)
        {
            return;
        }

        // This loads the same path that OnActive requested, so the bundle should already be
        // downloaded here.
        AudioClip clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource("Assets/Resources/Music/Summary/light_short.wav", string.Empty, true, typeof(Object)) as AudioClip;
        NGUITools.PlaySound(clip, Helper.GetMusicEffectVal());

        Obj.SetActive(true);
    }
	// Update is called once per frame
	void Update () 
    {
        if (WaitTime > 0f)
        {
            // For example, a WaitTime of 1.5 at 60 frames per second reaches zero after about 90
            // frames.
            WaitTime -= Time.deltaTime;
            if (WaitTime <= 0f)
            {
                if (AwakeObj != null) AwakeObj.SetActive(true);
                enabled = false;
            }
        }
	}
}
