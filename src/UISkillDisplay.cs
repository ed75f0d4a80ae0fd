/*
 * Shows a skill's name and description and drives a shared skill-show object found through the
 * parent's UIParentMessageContainer. DisplaySkill shows one skill. PlayMultiSkill builds a
 * back-to-back schedule, pre-downloads every matching actor asset, and after the download callback
 * polls the schedule every 0.1 seconds. Each skill is displayed when its time slot begins, and the
 * sequence restarts after the last slot ends. Init must run before any display because it resolves
 * mSkillShow and creates the UIShake component.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 技能展示类
/// </summary>
public class UISkillDisplay : MonoBehaviour
{
    public UILabel TitleLbl;
    public UILabel ExplainLbl;
    public UITexture mShowTexture;
    public UILineFlowLayout m_TitleLayout;

    private GameObject mSkillShow;
    private UIShake mUIShake;
    private WDBSheetLine mSkillLine;
    private bool mIsInited = false;
    /// <summary>
    /// 初始化处理
    /// </summary>
    private void Init()
    {
        // SkillShowContainer
        if (mSkillShow == null)
        {
            if (transform.parent == null)
            {
                // Without a parent the container cannot be reached; mIsInited stays false, so a
                // later DisplaySkill retries Init.
                return;
            }
            UIParentMessageContainer container = transform.parent.gameObject.GetComponent<UIParentMessageContainer>();
            // The first referenced object of the parent container is treated as the skill-show
            // root; it is activated here and only deactivated in OnClose.
            mSkillShow = container.RefObject[0];

            GameObjectOperator.SetGameObjectActive(mSkillShow);
            // 相机层级设置
            EasyMotion2D.Camera2D camera = GameObjectOperator.GetComponentInChildren<EasyMotion2D.Camera2D>(mSkillShow);
            // Moves the 2D camera inside the skill-show object to a fixed local offset so the
            // animations are framed for this panel.
            camera.transform.localPosition = new Vector3(0, 288.5f, -1);
        }

        if (mUIShake == null)
        {
            mUIShake = GameObjectOperator.GetOrAddComponent<UIShake>(gameObject);
        }
        mIsInited = true;
    }

    /// <summary>
    /// 展示标题和描述
    /// </summary>
    /// <param name="skillId"></param>
    private void DisplayLabel(int skillId)
    {
        mSkillLine = CDataMgr.Skills.GetData(skillId);
        if (mSkillLine != null)
        {
            TitleLbl.text = mSkillLine.GetData<string>(WDB_SkillTableField.Skill_Name);
            ExplainLbl.text = mSkillLine.GetData<string>(WDB_SkillTableField.Desc);

            // The title layout is refreshed right after the text changes so its arrangement
            // follows the new label size.
            m_TitleLayout.RefreshNow();
        }
    }
    /// <summary>
    /// 展示技能替身动画
    /// </summary>
    /// <param name="skillId"></param>
    public void DisplaySkill(int skillId)
    {
        if (!mIsInited)
        {
            Init();
        }
        DisplayLabel(skillId);
        // The skill id and this panel's shake component are passed on, so animation shake events
        // move this UI.
        SkillShowController controller = mSkillShow.GetComponent<SkillShowController>();
        controller.PlaySkillAnimations(skillId, mUIShake);
    }

    /// <summary>
    /// 刷新技能配置数据
    /// </summary>
    /// <param name="skillIds"></param>
    private void InitSkillsCfg(List<int> skillIds)
    {
        // Entries are written at index i, so the list is emptied first.
        skills.Clear();
        for (int i = 0; i < skillIds.Count; i++)
        {
            skills.Add(new SkillCfg());
            skills[i].mSkillId = skillIds[i];
            skills[i].mIsPlaying = false;
        }

        //设置技能播放时间
        skills[0].mSkillBeginTime = 0;
        skills[0].mSkillEndTime = GetSkillPlayTime(skillIds[0]);
        for (int i = 1; i < skills.Count; i++)
        {
            skills[i].mSkillBeginTime = skills[i - 1].mSkillEndTime;
            // Slots run back to back. Example: ready times 2 and 3 give slots 0 to 2 and 2 to 5.
            skills[i].mSkillEndTime = skills[i].mSkillBeginTime + GetSkillPlayTime(skillIds[i]);
        }
    }

    /// <summary>
    /// 计算出技能总共的播放时间
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    private float GetSkillPlayTime(int skillId)
    {
        float time = 0;
        int recodCount = CDataMgr.SkillShow.GetRecordCount();
        for (int i = 0; i < recodCount; i++)
        {
            // Scans every table row. When several rows share the skill id, the last one's
            // ReadyTime wins; with no match the result is 0, giving that skill an empty slot.
            if ((int)CDataMgr.SkillShow.GetDataByNumber(i, WDB_SkillShow.SkillID) == skillId)
            {
                time = CDataMgr.SkillShow.GetDataByNumber<float>(i, WDB_SkillShow.ReadyTime);
            }
        }
        return time;
    }

    /// <summary>
    /// 提前异步加载展示技能的资源
    /// </summary>
    private void PreDownLoadSkillAssets(List<int> skillIds)
    {
        List<string> paths = new List<string>();

        int recodCount = CDataMgr.SkillShow.GetRecordCount();
        for (int i = 0; i < recodCount; i++)
        {
            for (int j = 0; j < skillIds.Count; j++)
            {
                // A skill with several table rows contributes several paths, and a skill id
                // repeated in the list adds its paths again.
                if ((int)CDataMgr.SkillShow.GetDataByNumber(i, WDB_SkillShow.SkillID) == skillIds[j])
                {
                    string path = CDataMgr.SkillShow.GetDataByNumber<string>(i, WDB_SkillShow.ActorPaths);
                    path = BundleManager.GetDownLoadAssetPath(path);
                    paths.Add(path);
                }
            }
        }
        //DownLoadBundles
        Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(paths, PreDownLoadCallBack, null);
    }

    private void PreDownLoadCallBack(object userData)
    {
        // Guards against the panel being destroyed before the download finishes.
        if (this == null || gameObject == null)
        {
            return;
        }
        RealPlayMultiSkills();
    }
    /// <summary>
    /// 播放多个技能展示
    /// </summary>
    public void PlayMultiSkill(List<int> skillIds)
    {
        if (skillIds == null || skillIds.Count <= 0)
        {
            return;
        }

        // Init runs every time here, but its null checks keep an already resolved skill-show
        // object and shake component.
        Init();
        InitSkillsCfg(skillIds);
        PreDownLoadSkillAssets(skillIds);

    }

    private void RealPlayMultiSkills()
    {
        // Polls the schedule ten times a second; nothing here cancels the repeat, so it runs until
        // the component is destroyed.
        InvokeRepeating("InvokePlayMultiSkill", 0, 0.1f);
        ResetMutltiPlay();
    }

    private void InvokePlayMultiSkill()
    {
        float time = Time.time - mBeginTime;
        // Past the last slot's end, the cycle's zero point and play flags are reset, and the
        // sequence starts over.
        if (time > skills[skills.Count - 1].mSkillEndTime)
        {
            ResetMutltiPlay();
        }
        for (int i = 0; i < skills.Count; i++)
        {
            // Each skill is shown once per cycle, in the first poll that falls inside its slot.
            if (time >= skills[i].mSkillBeginTime
                && time < skills[i].mSkillEndTime
                && !skills[i].mIsPlaying)
            {
                skills[i].mIsPlaying = true;
                DisplaySkill(skills[i].mSkillId);
            }
        }

    }

    /// <summary>
    /// 重置播发状态标志位
    /// </summary>
    private void ResetMutltiPlay()
    {
        // mBeginTime is the zero point that InvokePlayMultiSkill measures slot times against.
        mBeginTime = Time.time;
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].mIsPlaying = false;
        }
    }

    //关闭界面
    private void OnClose()
    {
        // The shared skill-show object is only hidden, not destroyed, because it belongs to the
        // parent container.
        GameObjectOperator.SetGameObjectUnActive(mSkillShow);
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 技能展示配置信息
    /// </summary>
    public class SkillCfg
    {
        public int mSkillId;
        /// <summary>
        /// Begin and end are seconds measured from mBeginTime, filled in by InitSkillsCfg.
        /// </summary>
        public float mSkillBeginTime;
        public float mSkillEndTime;
        public bool mIsPlaying;
    }

    private List<SkillCfg> skills = new List<SkillCfg>();
    private float mBeginTime;
}
