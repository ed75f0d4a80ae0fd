using System;
using UnityEngine;

/// <summary>
/// 提示框按钮对象
/// </summary>
public class ToolTipButton
{
    /// <summary>
    /// 按钮背景样式
    /// </summary>
    public enum BackStyle
    {
        CommonBlack = 0,
        GreenLight,
    }

    /// <summary>
    /// 按钮背景样式
    /// </summary>
    public BackStyle Style;

    /// <summary>
    /// 按钮字符串,点击界面公共提示框自动生成的按钮.
    /// </summary>
    public String BtnStr;

    /// <summary>
    /// 回调
    /// </summary>
    public ToolTipButtonCallback ClickCallback;

    /// <summary>
    /// 特定List下的通用操作类型
    /// </summary>
    public ItemOperateAbstract ClickCommonOpearte;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="btnStrId">按钮字符</param>
    /// <param name="cb">点击回调</param>
    public ToolTipButton(int btnStrId, ToolTipButtonCallback cb, String defaultStr = "OK")
    {
        // An empty or missing text for the id falls back to defaultStr, which is "OK" unless the
        // caller passes another.
        BtnStr = CDataMgr.GetText(btnStrId);
        if (String.IsNullOrEmpty(BtnStr))
        {
            BtnStr = defaultStr;
        }
        ClickCallback = cb;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="btnStrId">按钮字符</param>
    /// <param name="cb">点击回调</param>
    public ToolTipButton(int btnStrId, ToolTipButtonCallback cb, BackStyle backStyle) 
    {
        // No fallback here, so BtnStr may be empty; Style is set only by this constructor, and the
        // others leave it CommonBlack.
        BtnStr = CDataMgr.GetText(btnStrId);
        ClickCallback = cb;
        Style = backStyle;
    }

    /// <summary>
    /// 构造函数with ToolTip
    /// </summary>
    /// <param name="btnStrId"></param>
    /// <param name="operate">commonItemOperate，如buy hold</param>
    public ToolTipButton(int btnStrId, ItemOperateAbstract operate)
    {
        // Sets only the shared operation and leaves ClickCallback null.
        BtnStr = CDataMgr.GetText(btnStrId);
        ClickCommonOpearte = operate;
    }
}
