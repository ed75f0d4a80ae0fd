/*
 * Builds the first-recharge panel. On Awake it loads a FirstPay row by the GameID saved in
 * PlayerPrefs, falling back to row 1. It shows that row's picture and reward items. It also labels
 * the award button by whether VipMgr.CurCost is above zero. A click retests CurCost: if positive
 * it opens the award UI on the recharge tab, otherwise it opens the VIP recharge UI. The skill
 * button plays every distinct skill of class 101 from the SkillShow table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 首冲界面
/// </summary>
public class UIFirstPayController : MonoBehaviour
{
    /// <summary>
    /// 人物形象 
    /// </summary>
    public UITexture RoleDisplay;
    /// <summary>
    /// 物品列表
    /// </summary>
    public GameObject[] Items;
    /// <summary>
    /// 领取首冲按钮
    /// </summary>
    public GameObject AwardBtn;
    /// <summary>
    /// 获取奖励的
    /// </summary>
    private AwardItem mAwardItem;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        SetData();
        SetBtnLabel();
    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    private void SetData()
    {
        //获取当前游戏唯一标识
        int gameID = PlayerPrefs.GetInt("GameID");
        //配置表中的数据
        WDBSheetLine data = null;
        // PlayerPrefs.GetInt returns 0 when GameID was never saved. Any id with no matching row
        // falls back to row 1, so row 1 must exist or the Picture read below dereferences null.
        data = CDataMgr.FirstPay.GetData(gameID);
        if (data == null)
        {
            data = CDataMgr.FirstPay.GetData(1);
        }
        //设置人物图片
        string bg = data.GetData<string>(WDB_FirstPay.Picture);
        RoleDisplay.material = Singleton<TextureMgr>.Instance.GetOtherMaterial(bg, RoleDisplay, TextureMgr.TextureResizeType.NotResize);
        RoleDisplay.depth = 5;
        //将默认物品奖励显示
        mAwardItem = new AwardItem();
        int award = WDB_FirstPay.BType_1;
        mAwardItem.AddItem(data, Items, award, 5);
    }

    /// <summary>
    /// 设置按钮信息
    /// </summary>
    private void SetBtnLabel()
    {
        string str = string.Empty;
        // The label is chosen once, in Awake. The click handler repeats the same CurCost test at
        // click time, so the action follows the current cost even if the label was set earlier.
        if (Client.VipMgr.CurCost > 0)
        {
            //领取奖励
            str = CDataMgr.GetText(EClientText.E_CT_41714);
        }
        else
        {
            //前往充值
            str = CDataMgr.GetText(EClientText.E_CT_41710);
        }

        // Only the first UILabel found under the button receives the text.
        AwardBtn.GetComponentInChildren<UILabel>().text = str;
    }

    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    void OnAwardBtnClick()
    {
        if (Client.VipMgr.CurCost > 0)
        {
            //领取奖励
            GetAward();
        }
        else
        {
            //跳转至购买界面
            GoCrash();
        }
    }

    /// <summary>
    /// 跳转至充值界面
    /// </summary>
    void GoCrash()
    {
        //打开充值界面
        Client.DoOpenVipUI();
    }

    /// <summary>
    /// 领取首冲奖励
    /// </summary>
    void GetAward()
    {
        //打开获取奖励的界面
        var go = Client.DoUINodeShow(UINodeConst.LoginAward, true);
        // DoUINodeShow returns the shown node, and AwardUI is searched beneath it before the
        // recharge award type and subtype are preselected.
        AwardUI ui = go.GetComponentInChildren<AwardUI>();
        ui.ChooseAward(AwardMaxType.Award_Type_Crash, AwardMinType.Award_Type_CrashAct);
    }

    /// <summary>
    /// 技能预览
    /// </summary>
    void OnSkillShow()
    {
        PlayMercenarySkill(101);
    }

    private void PlayMercenarySkill(int skillClass)
    {
        var go = Client.DoUINodeShow(UINodeConst.SkillDisplayUI, true);
        UISkillDisplay ui = go.GetComponentInChildren<UISkillDisplay>();
        List<int> skillList = new List<int>();

        // Scans every SkillShow record and keeps the SkillIDs whose SkillClass matches, in
        // first-seen order without repeats. For example, rows (101,5), (102,6), (101,5), (101,7)
        // give [5, 7] for class 101.
        for (int i = 0, count = CDataMgr.SkillShow.GetRecordCount(); i < count; ++i)
        {
            if ((int)CDataMgr.SkillShow.GetDataByNumber(i, WDB_SkillShow.SkillClass) == skillClass)
            {
                int sid = CDataMgr.SkillShow.GetDataByNumber<int>(i, WDB_SkillShow.SkillID);

                if (!skillList.Contains(sid))
                    skillList.Add(sid);
            }
        }
        ui.PlayMultiSkill(skillList);
    }

    /// <summary>
    /// 退出场景时释放贴图
    /// </summary>
    void OnDestroy()
    {
        // Releases the material that SetData loaded into RoleDisplay.
        RoleDisplay.ReleaseSyncLoadMaterial();
    }

    void OnClose()
    {
        // Closing only deactivates the object, so OnDestroy and its texture release do not run
        // here.
        gameObject.SetActive(false);
    }

}
