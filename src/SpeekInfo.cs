/*
 * Shows a timed speech bubble that follows a MoveControl on screen. Speek attaches the bubble to a
 * mover, sets the text, sizes the background to the printed text and flips the tail sprite by
 * direction. It then records the start time and duration and makes the bubble visible. Each Update
 * moves the bubble to the mover and hides it once the duration has passed, and hiding also clears
 * the attachment, which stops repositioning.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
public class SpeekInfo : MonoBehaviour
{
    /// <summary>
    /// 文本输出
    /// </summary>
    public UILabel UIContext;
    /// <summary>
    /// 背景
    /// </summary>
    public UISlicedSprite UIBackImg;
    /// <summary>
    /// 后面小角丁
    /// </summary>
    public UISprite UIImg;
    /// <summary>
    /// 说话的索引ID
    /// </summary>
    public Int32 Id;
    /// <summary>
    /// Until Speek sets a duration, m_fTime is 0, so an active bubble hides on the first Update
    /// after any time has passed.
    /// </summary>
    private float m_fBeginTime = 0;
    private float m_fTime;

    /// <summary>
    /// 绑定的SceneObject
    /// </summary>
    public MoveControl AttachedMoveControl;

    /// <summary>
    /// 这个摄像头就是UI CAMERA
    /// </summary>
    public Camera uiCamera;

    /// <summary>
    /// 当前2dCamera
    /// </summary>
    public Camera camera2d;
    #region Mono
    void Awake()
    {
        uiCamera = SceneControl.mSelf.SceneUICamera;
        camera2d = SceneControl.mSelf.SceneMainCamera;
    }
    void Update()
    {
        SetPosition();

        if ((Time.time - m_fBeginTime) > m_fTime)
        {
            Visible = false;
        }
    }
    #endregion
    #region  接口
    public void Speek(string context, int time, MoveControl moveControl, float dir)
    {
        AttachedMoveControl = moveControl;
        SetPosition();
        if (this.UIContext != null)
        {
            UIContext.text = context;
        }
        if (UIBackImg != null)
        {
            Vector3 npcName = UIBackImg.transform.localScale;
            // The printed size, scaled by FontSize, plus 30 units of horizontal padding and 18 of
            // vertical padding becomes the background's scale.
            npcName.x = UIContext.font.CalculatePrintedSize(UIContext.processedText, UIContext.lineSpacingY, UIContext.supportEncoding, UIContext.FontSize).x * UIContext.FontSize + 30;
            npcName.y = UIContext.font.CalculatePrintedSize(UIContext.processedText, UIContext.lineSpacingY, UIContext.supportEncoding, UIContext.FontSize).y * UIContext.FontSize + 18;
            UIBackImg.transform.localScale = npcName;
        }
        if (UIImg != null)
        {
            Vector3 rotation = UIImg.transform.localEulerAngles;
            rotation.y = 0;
            // A negative direction turns the tail 180° around Y, and any other value faces it
            // forward.
            if (dir < 0)
            {
                rotation.y = 180;
            }
            UIImg.transform.localEulerAngles = rotation;
        }
        // time is taken as seconds and compared against Time.time in Update.
        m_fTime = time;
        m_fBeginTime = Time.time;
        Visible = true;
    }
    public bool Visible
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
            if (value == false)
            {
                AttachedMoveControl = null;
            }
        }
    }
    #endregion
    #region  internal method
    void SetPosition()
    {
        if (AttachedMoveControl != null)
        {
            //以下为向上移动 + 建议框1 + 建议框2 的数值
            Vector3 position = AttachedMoveControl.transform.position;
            // Places the bubble above the mover by its action height plus its collider height.
            position.y += (AttachedMoveControl.ActionControl.ObjectHeight + (int)AttachedMoveControl.Data.Collider_Height);//对怪物的碰撞宽高判断
            
            // Z follows the sprite's depth as a fraction of the near-inside range. For example,
            // depth 50, RangeTo 100 and a far plane of 1000 give 0.5 × 1000 × 0.01 = 5.
            position.z = ((float)AttachedMoveControl.SpriteRender.depth / (float)DepthRangeDefine.NearInsideDepthRange.RangeTo) * camera2d.farClipPlane * 0.01f;
            transform.position = position;
        }
    }
    #endregion

}
