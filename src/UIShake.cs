/*
 * Caches shake assets by name, arms a shake by resetting the time and taking the curve's last key
 * time as its length, and LateUpdate then offsets the local position from the saved origin each
 * frame until that length has passed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shakes this UI object along a shake curve (a ScreenShakeAsset loaded by name from the common
/// data), left and right or up and down, then puts it back where it stood. Shake() plays
/// DefaultShake.
/// </summary>
public class UIShake : MonoBehaviour
{
    public string DefaultShake = "CommonData/ScreenShake/Udshake";

    private Dictionary<string, ScreenShakeAsset> mShakeAssetDic = new Dictionary<string, ScreenShakeAsset>();
    private ScreenShakeAsset mShakeAsset;
    private float mCurrentTime;
    private float mLength;
    private bool mShaking = false;
    private Vector3 mOrgPos;

    public void Load(string name)
    {
        // A name is loaded only once, even if the first load gave null; Shake(name) then does
        // nothing for it.
        if (mShakeAssetDic.ContainsKey(name))
        {
            return;
        }
        mShakeAssetDic.Add(name, Singleton<DataLoader>.Instance.LoadCommonData(name) as ScreenShakeAsset);
    }

    public void Shake()
    {
        Load(DefaultShake);
        Shake(DefaultShake);
    }

    public void Shake(string name)
    {
        ScreenShakeAsset ss;
        // Only assets already cached by Load play; an unknown name, a null asset or a curve with
        // no keys is ignored.
        if (!mShakeAssetDic.TryGetValue(name, out ss) || ss == null || ss.m_Curve == null || ss.m_Curve.length == 0)
        {
            return;
        }
        if (!mShaking)
        {
            // The origin is saved only when idle, so restarting mid-shake keeps the true rest
            // position rather than a displaced one.
            mOrgPos = transform.localPosition;
        }
        mShakeAsset = ss;
        mCurrentTime = 0f;
        // The length is the time of the curve's last key: keys at 0, 0.1 and 0.3 give 0.3 seconds.
        mLength = ss.m_Curve.keys[ss.m_Curve.length - 1].time;
        mShaking = true;
    }

    void LateUpdate()
    {
        if (!mShaking)
        {
            return;
        }
        mCurrentTime += Time.deltaTime;
        if (mCurrentTime >= mLength)
        {
            mShaking = false;
            // When the time runs out, the object returns exactly to the saved origin rather than
            // to the curve's last value.
            transform.localPosition = mOrgPos;
            return;
        }
        // The offset is the curve value times the scale: a curve value of 0.5 with m_fScale 20
        // moves the object 10 units.
        float value = mShakeAsset.m_fScale * mShakeAsset.m_Curve.Evaluate(mCurrentTime);
        // Any other shake type leaves the position unchanged for the whole shake.
        if (mShakeAsset.m_ShakeType == ScreenShakeAsset.ShakeType.E_ST_RL)
        {
            transform.localPosition = mOrgPos + new Vector3(value, 0f, 0f);
        }
        else if (mShakeAsset.m_ShakeType == ScreenShakeAsset.ShakeType.E_ST_UD)
        {
            transform.localPosition = mOrgPos + new Vector3(0f, value, 0f);
        }
    }
}
