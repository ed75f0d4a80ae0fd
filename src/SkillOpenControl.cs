/*
 * Plays a one-shot skill-unlock animation. Awake pauses the scene, and SetAcitonCtrl, which must
 * be called after Awake because it relies on mSceneControl, places the panel above the 2D camera
 * and finds the matching skill button. The icon then grows, shrinks and flies to that button, and
 * a final particle effect plays. Each step is chained through callWhenFinished method-name
 * strings, so renaming ScaleFinish, ScaleFinish1 or MoveEnd silently breaks the chain. Finish ends
 * every path, including the early exit when no button is found.
 */
using UnityEngine;
using System.Collections;

public class SkillOpenControl : MonoBehaviour
{
    public UILabel SkillName;
    public UITexture SkillIcon;      
    public GameObject Background;
    public GameObject MoveTarget;
    public GameObject MoveModel;
    public GameObject StaticModel;
    public GameObject Icon;
    public GameObject ParticeFlash;
    public GameObject ParticeEnd;
    
    private Vector3 mTargetPos;
    private Vector3 mCam2DPos;

    private SceneControl mSceneControl;

    public delegate void FlashCallBack(object param);
    private FlashCallBack mFlashCallBack;
    private object mFlashUserData;

    void Awake()
    {
        mSceneControl = SceneControl.mSelf;
        // The pause set here is undone only in Finish.
        mSceneControl.Pause();
    }

    public void SetAcitonCtrl(RoleSkillData skill, FlashCallBack cb,object userdata)
    {
        mFlashCallBack = cb;
        mFlashUserData = userdata;

        //将摄像机对应二维空间的位置赋值给SkillOpenControl（因为摄像机无法Move）
        mCam2DPos = mSceneControl.SceneCamera2D.transform.localPosition;
        // Places the panel 100 units above the camera's 2D position.
        transform.localPosition = new Vector3(mCam2DPos.x, mCam2DPos.y + 100f, 0f);
        
        //拿到玩家所有技能类型，和按钮的位置进行匹配
        mTargetPos = GetSkillPosByClass(skill.GetSkillClass());
        // Vector3.zero serves as the not-found marker from GetSkillPosByClass, so the animation is
        // skipped and Finish runs at once.
        if (mTargetPos == Vector3.zero)
        {
            Finish();
            return;
        }
        
        //匹配有效ICON，传入对应界面图标
        SetSkillIcon(skill);
        StaticModel.SetActive(true);

        //开始播放动画
        BeginScale();
    }

    /// <summary>
    /// 根据类型拿到技能位置
    /// </summary>
    Vector3 GetSkillPosByClass(int skillClass)
    {
        Vector3 pos = Vector3.zero;
        PlayerControl ctrl = mSceneControl.RoleModelGo.PlayerControl;
        SkillControl skillCtrl = mSceneControl.RoleModelGo.CSkill;
        // The first slot whose class matches wins. The loop breaks even when that slot has no
        // attack stick, so the result stays zero.
        for (int i = 0; i < skillCtrl.SkillList.Length; i++)
        {
            if (skillCtrl.SkillList[i] != null && skillCtrl.SkillList[i].SkillClass == skillClass)
            {
                Attackstick stick = ctrl.GetAttackstick(skillCtrl.SkillList[i]);
                if(stick != null)
                {
                    pos = stick.GetSkillPosRelativeToCamera2D();
                    // Turns the camera-relative offset into a 2D-space position; e.g. an offset of
                    // (200,-150,0) with the camera at (1000,0,0) gives (1200,-150,0).
                    pos += mCam2DPos;
                }
                break;
            }
        }
        return pos;
    }

    /// <summary>
    /// 匹配和设置图标信息
    /// </summary>
    void SetSkillIcon(RoleSkillData skill)
    {
        string skillClass = string.Empty;
        int count = CDataMgr.SkillTree.GetRecordCount();
        // Scans the skill tree for a row matching both skill class and profession. If none
        // matches, the label stays empty.
        for (int i = 0; i < count; i++)
        {
            int tmpClass = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.SkillClass);
            int tmpClassId = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.Class);
            if (tmpClass == skill.GetSkillClass() && tmpClassId == skill.GetUseProfession() )
            {
                skillClass = CDataMgr.SkillTree.GetDataByNumber<string>(i, WDB_SkillTree.SkillClassName);
                break;
            }
        }
        SkillName.text = skillClass;

        SkillIcon.material = Singleton<TextureMgr>.Instance.GetMaterialSkill(skill.GetIcon(), SkillIcon);
        SkillIcon.depth = 1;
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    void BeginScale()
    {
        TweenScale scale = TweenScale.Begin(Icon, 0.5f, new Vector3(1.5f, 1.5f, 1f));
        scale.method = UITweener.Method.Linear;
        scale.eventReceiver = gameObject;
        scale.callWhenFinished = "ScaleFinish";
    }

    void ScaleFinish()
    {
        TweenScale scale1 = TweenScale.Begin(Icon, 0.5f, new Vector3(1.0f, 1.0f, 1f));
        scale1.method = UITweener.Method.Acceler;
        scale1.eventReceiver = gameObject;
        scale1.callWhenFinished = "ScaleFinish1";
        // After a one-second hold, the icon shrinks back to normal size over 0.5 seconds.
        scale1.waitTime = 1.0f;
    }

    void ScaleFinish1()
    {
        // Hides the centred icon and starts the flash while MoveModel travels to the button.
        MoveTarget.SetActive(false);
        ParticeFlash.SetActive(true);
        TweenWorldPosition position = TweenWorldPosition.Begin(MoveModel, 0.65f, mTargetPos, false);
        position.method = UITweener.Method.Acceler;
        position.callWhenFinished = "MoveEnd";
        position.eventReceiver = gameObject;
        position.waitTime = 0.15f;
    }

    void MoveEnd()
    {        
        StartCoroutine("PlayLastPaticleEffect");
    }

    IEnumerator PlayLastPaticleEffect()
    {
        Background.SetActive(false);
        ParticeFlash.SetActive(false);
        ParticeEnd.transform.position = mTargetPos;
        ParticeEnd.SetActive(true);
        // Gives the end particle one second to play before cleanup.
        yield return new WaitForSeconds(1);

		Finish();
    }

    void Finish()
    {
        mSceneControl.ResumePause();
        SkillIcon.ReleaseSyncLoadMaterial();
        
        // The caller's callback runs before the object is destroyed, with the user data stored in
        // SetAcitonCtrl.
        mFlashCallBack(mFlashUserData);

        Destroy(gameObject);
    }
}
