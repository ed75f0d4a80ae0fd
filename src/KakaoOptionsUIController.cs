/*
 * Options panel that shows the account line and asks for confirmation before logging out or
 * unregistering. OnEnable refreshes the label. Each button handler opens a message box whose
 * confirm callback sends a named command through the PlatformCall singleton.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class KakaoOptionsUIController : MonoBehaviour
{
    public UILabel mKakaoAcount;

    public UIImageButton mBtnExitGame;
    public UIImageButton mBtnUnregister;

    private static void OnLogoutHandler()
    {
        // Passes a single empty-string argument, while the unregister command is sent with an
        // empty argument array.
        Singleton<PlatformCall>.Instance.Call("U3dLogout", new object[] { string.Empty });
    }

    private static void UnregisterCallback()
    {
        Singleton<PlatformCall>.Instance.Call("U3dUnregister", new object[0]);
    }


    private void OnEnable()
    {
        SetKakaoAccount();
    }

    private void OnKakaoExitGame()
    {
        var msgBox = new MessageBox();
        msgBox.Show(CDataMgr.GetText(800107), gameObject, OnLogoutHandler, null, CDataMgr.GetText(41108), CDataMgr.GetText(5413), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
    }

    private void OnKakaoUnregister()
    {
        var msgBox = new MessageBox();
        msgBox.Show(CDataMgr.GetText(800109), gameObject, UnregisterCallback, null, CDataMgr.GetText(41108), CDataMgr.GetText(5413), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
    }

    private void SetKakaoAccount()
    {
        string account = CDataMgr.GetText(800112);
        // Adds an ASCII colon unless the text already ends with the full-width colon; the Uid is
        // then appended directly after it.
        if (!account.EndsWith("："))
            account = account + ":";
        mKakaoAcount.text = account + Singleton<CClientConfig>.Instance.Uid.ToString();
    }
}
