/*
 * Shakes the camera of the Camera2D on the same object. Start fixes a virtual screen width of 960,
 * derives the height from the aspect ratio and loads two shake assets into a dictionary keyed by
 * resource path. Apply picks a loaded asset and restarts its timer; LateUpdate samples the asset's
 * curve each frame and either translates the camera or scales its screen size until the curve's
 * last key time is passed. Update restores the screen size every frame and, when the SetHandle
 * callback has reported control inactive, moves the camera to the last reported position while
 * shaking.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class ScreenShake : MonoBehaviour
{
    Dictionary<string, ScreenShakeAsset> mShakeAssetDic = new Dictionary<string, ScreenShakeAsset>();
    float mShakeScale = 1f;
    float m_fScreenWidth = 960;
    float m_fScreenHeight;
	float m_fCurrentTime;
	float m_fLength;
	bool m_bShaking;
	Camera2D m_Camera;
	ScreenShakeAsset mScreenShakeAsset;
	Transform m_CameraTransfrom;

    bool bControSelf = false;
    Vector3 mCameraPos = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
        m_Camera = GetComponent<Camera2D>();
		m_CameraTransfrom = transform;
		// Keeps the aspect ratio: a 1920x1080 display gives 960 * 1080 / 1920 = 540.
		m_fScreenHeight = m_fScreenWidth * Screen.height / Screen.width;
		m_Camera.screenWidth = m_fScreenWidth;
		m_Camera.screenHeight = m_fScreenHeight;

        Load("CommonData/ScreenShake/Udshake");
        Load("CommonData/ScreenShake/UdshakeMin");
	}
    /// <summary>
    /// 设置回调函数
    /// </summary>
    public void SetHandle()
    {
        // bActive false means this component places the camera itself, at pos, in Update.
        CameraControl.RegiestWorkHandle((bActive, pos) =>{
            mCameraPos = pos;
            bControSelf = !bActive;
        });
    }
    /// <summary>
    /// 加载震动资源 
    /// </summary>
    /// <param name="name"></param>
    public void Load(string name)
    {
        // Duplicate names are skipped; a null result from the loader is still stored, and Apply
        // ignores it.
        if (mShakeAssetDic.ContainsKey(name))
        {
            return;
        }

        ScreenShakeAsset ss = Singleton<DataLoader>.Instance.LoadCommonData(name) as ScreenShakeAsset;
        mShakeAssetDic.Add(name, ss);
    }

    void OnDestroy()
    {
        mShakeAssetDic.Clear();
    }
	// 启动震动器
    public void Apply(string name, float shakeScale)
	{
        ScreenShakeAsset ss = null;
        
        if(mShakeAssetDic.TryGetValue(name,out ss))
        {
            if(null != ss)
            {
                // Scales at or below 0.01 fall back to 1: 0 becomes 1, 0.5 stays 0.5.
                if (shakeScale > 0.01f)
                    mShakeScale = shakeScale;
                else
                    mShakeScale = 1f;

                mScreenShakeAsset = ss;
                m_fCurrentTime = 0f;
                // Duration is the time of the curve's last key, so the curve needs at least one
                // key.
                m_fLength = mScreenShakeAsset.m_Curve.keys[mScreenShakeAsset.m_Curve.length - 1].time;
                m_bShaking = true;
            }
        }
	}
	void Update ()
	{
		// Resets the unscaled size every frame before LateUpdate may scale it for a zoom shake.
		m_Camera.screenWidth = m_fScreenWidth;
		m_Camera.screenHeight = m_fScreenHeight;
        if (bControSelf && m_bShaking)
        {
           m_CameraTransfrom.position = mCameraPos;
        }
	}

	// 不重置及时运行，效果不佳
	void LateUpdate ()
	{
        if (mScreenShakeAsset != null && m_bShaking)
        {
            m_fCurrentTime += Time.deltaTime;
            if (m_fCurrentTime < m_fLength)
            {
                // While the boss death flag is set the shake is paused, but the timer keeps
                // running.
                if (SceneControl.mSelf != null && SceneControl.mSelf.BossDeath)
                    return;

                // For zoom shakes this value multiplies the screen size: 1.05 makes the view 1008
                // wide.
                float fValue = mScreenShakeAsset.m_fScale * mScreenShakeAsset.m_Curve.Evaluate(m_fCurrentTime) * mShakeScale;
                switch (mScreenShakeAsset.m_ShakeType)
                {
                    // 左右震动
                    case ScreenShakeAsset.ShakeType.E_ST_RL:
                        m_CameraTransfrom.Translate(new Vector3(fValue, 0.0f, 0.0f));
                        break;
                    // 上下震动
                    case ScreenShakeAsset.ShakeType.E_ST_UD:
                        m_CameraTransfrom.Translate(new Vector3(0.0f, fValue, 0.0f));
                        break;
                    // 近远震动
                    case ScreenShakeAsset.ShakeType.E_ST_FN:
                        m_Camera.screenWidth = m_fScreenWidth * fValue;
                        m_Camera.screenHeight = m_fScreenHeight * fValue;
                        break;
                }
            }
            else
            {
                // Ends the shake; the next Update restores the normal screen size.
                m_bShaking = false;
            }
        }
	}

}
