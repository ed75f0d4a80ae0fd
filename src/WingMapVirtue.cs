/*
 * Shows one map light as a frame animation whose frames, scale and speed depend on the light's
 * Type, and passes clicks with its St_WingMapLight to the handler from SetData. PalyMoveEffect
 * tweens the light to a target point and then destroys it. bEffect makes it destroy itself even if
 * it is disabled mid-flight.
 */
using UnityEngine;
using System.Collections.Generic;

public class WingMapVirtue : MonoBehaviour {

    public BoultAnimation LightAnim;


    public delegate void OnMapVirtueHandle(St_WingMapLight virtue);
    OnMapVirtueHandle MapVirtueHandle;

    public St_WingMapLight CurLight
    {
        get { return mCurLight; }
    }
    St_WingMapLight mCurLight;

    /// <summary>
    /// Set only by PalyMoveEffect and never cleared. From then on, disabling the object destroys
    /// it.
    /// </summary>
    bool bEffect = false;
    public void SetData(St_WingMapLight virtue, OnMapVirtueHandle handle = null)
    {
        MapVirtueHandle = handle;
        RefreshData(virtue);
    }

    public void RefreshData(St_WingMapLight light)
    {
        mCurLight = light;
        InitSpriteAnimation();
    }

    void InitSpriteAnimation()
    {
        List<string> mEvilLight =  new List<string>();
        // Each known type gets twelve frames, prefix_00 to prefix_11, since d2 pads to two digits.
        // Small plays at scale 0.6 and 18 fps, Middle at 0.8 and 16 fps, Big at 1.0 and 14 fps.
        // Any other type leaves the frame list empty and keeps the old scale and fps.
        switch (mCurLight.Type)
        {
            case WingMapLightType.Small:
                for (int i = 0; i < 12; i++)
                {
                    string spname = "small_" + string.Format("{0:d2}", i);
                    mEvilLight.Add(spname);
                    LightAnim.ScaleX = 0.6f;
                    LightAnim.ScaleY = 0.6f;
                    LightAnim.mFPS = 18;
                }
                break;
            case WingMapLightType.Middle:
                for (int i = 0; i < 12; i++)
                {
                    string spname = "middle_" + string.Format("{0:d2}", i);
                    mEvilLight.Add(spname);
                    LightAnim.ScaleX = 0.8f;
                    LightAnim.ScaleY = 0.8f;
                    LightAnim.mFPS = 16;
                }
                break;
            case WingMapLightType.Big:
                for (int i = 0; i < 12; i++)
                {
                    string spname = "big_" + string.Format("{0:d2}", i);
                    mEvilLight.Add(spname);
                    LightAnim.ScaleX = 1.0f;
                    LightAnim.ScaleY = 1.0f;
                    LightAnim.mFPS = 14;
                }
                break;
        }
        // Cleared before adding, so RefreshData replaces the frames instead of appending to them.
        LightAnim.ClearSpriteList();
        for (int i = 0; i < mEvilLight.Count; i++)
        {
            LightAnim.SetSpriteName(mEvilLight[i]);
        }
        LightAnim.Play(); 
    }

    void OnEnable() {
    }

    void OnDisable()
    {
        if (bEffect)
        {
            Object.Destroy(this.gameObject);
        }
    }

    void OnClick()
    {
        if (MapVirtueHandle != null)
        {
            MapVirtueHandle(mCurLight);
        }
    }

    //播放消除光效
    public void PalyMoveEffect(Vector3 vFromPos, Vector3 vToPos, float Speed)
    {
        //移动中
        bEffect = true;

        //计算路程
        float dis = Vector3.Distance(vFromPos, vToPos);

        // Duration is distance over speed, e.g. 300 units at speed 600 gives 0.5 s, so lights move
        // at the same pace whatever the distance.
        TweenPosition tp = TweenPosition.Begin(this.gameObject, dis / Speed, vToPos);
        // Names OnMoveFinished as the method to call when the tween ends.
        tp.callWhenFinished = "OnMoveFinished";
    }
    //移动结束
    void OnMoveFinished()
    {
        //销毁自己
        Object.Destroy(this.gameObject);
    }
}
