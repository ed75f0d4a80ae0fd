/*
 * Moves and scales one debug target, which is either a plain GameObject or a 2D camera, through
 * button handlers that step stored values and apply them to the target. SetDebugObect must run
 * first. It picks the target object, seeds mX, mY, rate and the scale step from it, and records
 * the original scale. The move handlers change mX or mY by speed and then call MovePos. The rate
 * handlers change rate by rateSpeed and then call ChangeRate. Every path ends in UpdateUI, which
 * rewrites all labels from the stored values.
 */
using UnityEngine;

public class AvatarEdit : MonoBehaviour
{
    public AvatarButtonInfo mBtnInfo;
    private float mX = 0;
    private float mY = 0;
    /// <summary>
    /// For objects this is a multiplier on oldScale. For cameras it is the orthographic size
    /// itself.
    /// </summary>
    private float rate = 1;
    /// <summary>
    /// Scale captured at setup. ChangeRate multiplies this rather than the current scale, so steps
    /// never compound.
    /// </summary>
    private Vector3 oldScale = Vector3.zero;
    /// <summary>
    /// Distance in local units applied by each move button. SpeedAdd and SpeedSub change it by 0.5
    /// with no bound, so it can reach zero or go negative.
    /// </summary>
    private float speed = 10;
    public float rateSpeed = 1;
    public bool isDebug = false;


    public UILabel label0;
    public UILabel xLabel;
    public UILabel yLabel;
    public UILabel scaleLabel;
    public UILabel speedLabel;
    public UILabel scaleLabelC;
    public UILabel titleLabel;
    private GameObject m_Go;

    /// <summary>
    /// Instantiates the tool prefab under the UI camera and sets its local z to -100, beyond the
    /// panel's -20. It then binds the tool to info. The caller keeps the returned object so it can
    /// send CloseTool later.
    /// </summary>
    public static GameObject AddAvatarDebug(AvatarButtonInfo info)
    {
        GameObject child = NGUITools.AddChild(UIRoot.mSelf.mCamera.gameObject, Resources.Load("Prefab/Debug/NPCTool") as GameObject);
        child.transform.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y, -100);
        AvatarEdit avatarEdit = child.GetComponent<AvatarEdit>();
        avatarEdit.SetDebugObect(info);
        return child;
    }

    private void CloseTool()
    {
        Destroy(gameObject);
    }

    private void UpdateUI()
    {
        // Cameras show their orthographic size as the second line. Other targets show their local
        // scale.
        if (mBtnInfo.type == DebugObjType.ENUM_TYPE_CAMERA)
        {
            label0.text = "当前位置:" + m_Go.transform.localPosition + "\n相机的orthographicSize：" + mBtnInfo.mCam.orthographicSize;
        }
        else
        {
            label0.text = "当前位置:" + m_Go.transform.localPosition + "\n当前的缩放:" + m_Go.transform.localScale;
        }
        xLabel.text = mX + "";
        yLabel.text = mY + "";
        speedLabel.text = speed + "";
        scaleLabel.text = rate + "";
        scaleLabelC.text = rateSpeed + "";
    }


    public void SetDebugObect(AvatarButtonInfo info)
    {
        mBtnInfo = info;
        titleLabel.text = mBtnInfo.title;
        // Cameras start rate at their current orthographic size and step it by whole units.
        // Objects start at multiplier 1 and step it by 0.1.
        if(info.type == DebugObjType.ENUM_TYPE_CAMERA)
        {
            rateSpeed = 1;
            rate = mBtnInfo.mCam.orthographicSize;
            m_Go = mBtnInfo.mCam.gameObject;
        }
        else
        {
            rateSpeed = 0.1f;
            rate = 1;
            m_Go = mBtnInfo.btn;
        }
        // The move buttons count from the target's current position, so the first press moves it
        // by exactly one speed step.
        mX = m_Go.transform.localPosition.x;
        mY = m_Go.transform.localPosition.y;
        oldScale = m_Go.transform.localScale;
        UpdateUI();
    }

    private void SpeedAdd()
    {
        speed += 0.5f;
        speedLabel.text = speed + "";
        UpdateUI();
    }
    private void SpeedSub()
    {
        speed -= 0.5f;
        speedLabel.text = speed + "";
        UpdateUI();
    }
    private void xSub()
    {
        mX -= speed;
        xLabel.text = mX + "";
        MovePos();
    }

    private void ySub()
    {
        mY -= speed;
        yLabel.text = mY + "";
        MovePos();
    }

    private void xAdd()
    {
        mX += speed;
        xLabel.text = mX + "";
        MovePos();
    }
    private void yAdd()
    {
        mY += speed;
        yLabel.text = mY + "";
        MovePos();
    }

    /// <summary>
    /// Changes only the step size, not the target, by the same unit as the default chosen in
    /// SetDebugObect.
    /// </summary>
    private void ScaleAdd()
    {
        if (mBtnInfo.type == DebugObjType.ENUM_TYPE_CAMERA)
        {
            rateSpeed++;
        }
        else
        {
            rateSpeed+=0.1f;
        }
        UpdateUI();

    }
    private void ScaleSub()
    {
        if (mBtnInfo.type == DebugObjType.ENUM_TYPE_CAMERA)
        {
            rateSpeed--;
        }
        else
        {
            rateSpeed -= 0.1f;
        }
        UpdateUI();
    }
    private void RateSub()
    {
        rate -= rateSpeed;
        ChangeRate(rate);
    }
    private void MovePos()
    {
        // z is kept from the target, so the move buttons only ever change x and y.
        m_Go.transform.localPosition = new Vector3(mX, mY, m_Go.transform.localPosition.z);
        UpdateUI();
    }


    private void RateAdd()
    {
        rate += rateSpeed;
        ChangeRate(rate);
    }

    /// <summary>
    /// An object of original scale (2,2,2) at rate 1.5 becomes (3,3,3). Any type other than a
    /// normal object is handled as a camera and gets the rate directly as its orthographic size.
    /// </summary>
    private void ChangeRate(float tmpRate)
    {
        if (mBtnInfo.type == DebugObjType.ENUM_TYPE_NORMAL_OBJ)
        {
            mBtnInfo.btn.transform.localScale = oldScale * tmpRate;
        }
        else
        {
            mBtnInfo.mCam.orthographicSize =  tmpRate;
        }
        scaleLabel.text = tmpRate + "";
        UpdateUI();
    }

    /// <summary>
    /// Negating the x scale mirrors the target. ChangeRate rebuilds the scale from oldScale, so the
    /// next rate step brings back the unmirrored scale.
    /// </summary>
    private void OverTurnX()
    {
        m_Go.transform.localScale = new Vector3(-m_Go.transform.localScale.x, m_Go.transform.localScale.y, m_Go.transform.localScale.z);
    }

    private void OverTurnY()
    {
        m_Go.transform.localScale = new Vector3(m_Go.transform.localScale.x, -m_Go.transform.localScale.y, m_Go.transform.localScale.z);
    }
}
