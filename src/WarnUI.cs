/*
 * Plays a chained warning animation in which each NGUI tween names the next step through
 * callWhenFinished, with this object as receiver. On Awake the background slides in, the small
 * labels fade in, then the move mask sweeps across three times. At the midpoint of each sweep the
 * big labels flash and pulse in scale. Finally the whole UI grows by 1.3, shrinks to zero and
 * deactivates its parent. InitWarnDescription fills both label pairs and plays a sound;
 * InitBossShowDesc replaces them with one shifted description line.
 */
using UnityEngine;

public class WarnUI : MonoBehaviour
{
    /// <summary>
    /// Number of mask sweeps before the ending scale sequence starts; mMoveCount counts against it.
    /// </summary>
    private const int MAX_MOVE_COUNT = 3;

    /// <summary>
    /// Starting alpha for the big labels' flash; toAlpha is the starting alpha for the small
    /// labels' fade-in. The locals in DoMoveMaskTweenAnim hide these names.
    /// </summary>
    private const float fromAlpha = 0.6f;
    private const float toAlpha = 0f;

    public GameObject Bkg;
    public GameObject MoveMask;
    public UILabel[] SmallWarn;
    public UILabel[] BigWarn;

    float mMoveCount = 0;

    int MoveMaskXOffset = 230;

    /// <summary>
    /// Base duration that all steps scale from: background 0.4s, mask in 0.25s, mask out 0.35s,
    /// each scale pulse 0.2s, grow 0.1s, collapse 0.2s.
    /// </summary>
    float mUnitTime = 0.2f;

	public float scaleRatio = 1.4f;

    Vector3 wholeScaleRotio = new Vector3(1.3f, 1.3f, 1);

    void Awake()
    {
        BkgEnter();
    }

    public void InitWarnDescription(string flashText, string describtion) {
        if (SmallWarn.Length >= 2)
        {
            SmallWarn[0].text = flashText;
            SmallWarn[1].text = describtion;
        }

        if (BigWarn.Length >= 2)
        {
            BigWarn[0].text = flashText;
            BigWarn[1].text = describtion;
        }

        PlayEffectSound();
    }

    /// <summary>
    /// Unlike InitWarnDescription, this indexes 0 and 1 of both arrays without checking their
    /// lengths. It stretches the background to x scale 960, lowers the first labels by 18 units and
    /// clears the second ones.
    /// </summary>
    public void InitBossShowDesc(string bossDesc) {
        Vector3 bkgTra = Bkg.transform.transform.localScale;
        bkgTra.x = 960;
        Bkg.transform.transform.localScale = bkgTra;

        // The localization component is turned off before the text is written.
        var localizationText = SmallWarn[0].GetComponent<LocalizationLabelText>();
        if (localizationText != null)
        {
            localizationText.enabled = false;
        }
        SmallWarn[0].text = bossDesc;

        Vector3 t = SmallWarn[0].transform.localPosition;
        t.y -= 18;
        SmallWarn[0].transform.localPosition = t;

        localizationText = BigWarn[0].GetComponent<LocalizationLabelText>();
        if (localizationText != null)
        {
            localizationText.enabled = false;
        }
        BigWarn[0].text = bossDesc;
        t = BigWarn[0].transform.localPosition;
        t.y -= 18;
        BigWarn[0].transform.localPosition = t;

        SmallWarn[1].text = string.Empty;
        BigWarn[1].text = string.Empty;
    }

    private void BkgEnter()
    {
        DoTweenPosition(Bkg, Vector3.zero, mUnitTime*2 , "OnBkgEnterFinish");
    }

    //first: Bkg offScreen -> present
    void OnBkgEnterFinish()
    {
        SmallWarnLabelTweenColor();
    }

    //step 2,3,4,5, MoveMask presenting, read away , shows bigWarn
    void DoMoveMaskTweenAnim(bool beginPart)
    {
        Vector3 from, to;
        Vector3 offSetPos = new Vector3(-100, 0,0);
        float fromAlpha, toAlpha, time;
        string method;
        if (beginPart)
        {
            from = new Vector3(-MoveMaskXOffset, 0, 0);
            to = offSetPos;
            fromAlpha = 0;
            toAlpha = 1;
            time = mUnitTime * 1.25f;
            method = "OnMoveMaskEnterMiddle";
        }
        else
        {
            from = offSetPos;
            to = new Vector3(MoveMaskXOffset, 0, 0);
            fromAlpha = 1f;
            toAlpha = 0;
            time = mUnitTime * 1.75f;
            method = "OnMoveMaskEnterEnd";
        }

        MoveMask.transform.localPosition = from;
        DoTweenPosition(MoveMask, to, time, method);
        DoTweenColor(MoveMask, toAlpha, time, null);
    }

    void OnTcTweenColorFinish() 
    {
        DoMoveMaskTweenAnim(true);
    }

    /// <summary>
    /// Fires at each sweep's midpoint, so the big-label flash and pulse repeat on every pass.
    /// </summary>
    void OnMoveMaskEnterMiddle()
    {
        BigWarnLabelTweenScaleStep1();
        BigWarnLabelTweenColor();
        DoMoveMaskTweenAnim(false);
    }

    /// <summary>
    /// With MAX_MOVE_COUNT 3, the mask enters and leaves three times before EndStep1 runs.
    /// </summary>
    void OnMoveMaskEnterEnd()
    {
        mMoveCount++;
        if (mMoveCount < MAX_MOVE_COUNT)
        {
            DoMoveMaskTweenAnim(true);
        }
        else
        {
            EndStep1();
        }

    }

    //step 1: smallWarn presenting, then round1 play
    void SmallWarnLabelTweenColor()
    {
        // Each label is set transparent and then fades to opaque over 0.4s, and each label's tween
        // registers the finish callback.
        for (int i = 0; i < SmallWarn.Length; ++i)
        {
            SmallWarn[i].color = new Color(1, 1, 1, toAlpha);
            DoTweenColor(SmallWarn[i].gameObject, 1, mUnitTime*2, "OnTcTweenColorFinish");
        }

    }

    //step 3, bigWarn change to fromAlpha
    void BigWarnLabelTweenColor()
    {
        for (int i = 0; i < BigWarn.Length; ++i)
        {
            // Each big label jumps to alpha 0.6 and fades to 0 over 0.4s.
            BigWarn[i].color = new Color(1, 1, 1, fromAlpha);
            DoTweenColor(BigWarn[i].gameObject, 0, mUnitTime*2, null);
        }
    }

    //setp 4:  bigWarn scaled up
    void BigWarnLabelTweenScaleStep1()
    {
        for (int i = 0; i < BigWarn.Length; ++i)
        {
            DoTweenScale(BigWarn[i].gameObject, BigWarn[i].transform.localScale * scaleRatio, mUnitTime, "BigWarnLabelTweenScaleStep2");
        }
    }
    //setp 5:  bigWarn scaled back
    void BigWarnLabelTweenScaleStep2()
    {
        for (int i = 0; i < BigWarn.Length; ++i)
        {
            // Runs after step 1 has reached the enlarged scale, so dividing by the ratio restores
            // the size: 1 becomes 1.4, then 1 again.
            DoTweenScale(BigWarn[i].gameObject, BigWarn[i].transform.localScale / scaleRatio, mUnitTime, null);
        }
    }


    //step 6: end, the part to be tweened is the whole UI
    void EndStep1()
    {
        Vector3 wholeUIRootScale = transform.localScale;
        // Multiplies each axis by its own factor, e.g. a scale of (1,1,1) becomes (1.3,1.3,1).
        wholeUIRootScale = new Vector3(wholeUIRootScale.x * wholeScaleRotio.x, wholeUIRootScale.y * wholeScaleRotio.y, wholeUIRootScale.z * wholeScaleRotio.z);
        DoTweenScale(gameObject, wholeUIRootScale, mUnitTime*0.5f, "EndStep2");
    }

    void EndStep2()
    {
        DoTweenScale(gameObject, Vector3.zero, mUnitTime , "DisActiveParent");
    }

    //function --------------------------
    void DoTweenPosition(GameObject go, Vector3 toPos, float durTime, string finishMethod = null)
    {
        // Every helper uses a linear, single-play tween with no delay. The finish method name is
        // sent to this object, so it must name a method on this component; null means no callback.
        TweenPosition tc = TweenPosition.Begin(go, durTime, toPos);
        tc.method = UITweener.Method.Linear;
        tc.style = UITweener.Style.Once;
        tc.callWhenFinished = finishMethod;
        tc.eventReceiver = gameObject;
        tc.waitTime = 0;
    }

    void DoTweenColor(GameObject go, float alpha, float durTime, string finishMethod = null)
    {
        TweenColor tc = TweenColor.Begin(go, durTime, new Color(1, 1, 1, alpha));
        tc.method = UITweener.Method.Linear;
        tc.style = UITweener.Style.Once;
        tc.callWhenFinished = finishMethod;
        tc.eventReceiver = gameObject;
        tc.waitTime = 0;
    }

    void DoTweenScale(GameObject go, Vector3 toScale, float durTime, string finishMethod = null)
    {
        TweenScale tc = TweenScale.Begin(go, durTime, toScale);
        tc.method = UITweener.Method.Linear;
        tc.style = UITweener.Style.Once;
        tc.callWhenFinished = finishMethod;
        tc.eventReceiver = gameObject;
        tc.waitTime = 0;
    }

    void PlayEffectSound()
    {
        // The clip name comes from game config entry 176 and is loaded from the bundle as a .wav
        // under Assets/Resources.
        string clipName = CDataMgr.GameConfig.GetData<string>(176, WDB_GameConfig.Param2);

        AudioClip ac = Singleton<Client>.Instance.BundleManager.GetAsset("Assets/Resources/" + clipName + ".wav") as AudioClip;

        NGUITools.PlaySound(ac, Helper.GetMusicEffectVal());
    }

    void DisActiveParent()
    {
        // Hides the parent and therefore the whole hierarchy containing this UI; this needs a
        // parent.
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
