/*
 * Handles the main menu's settings. The handlers store music and sound effects as off and the net
 * player count as 15 in PlayerPrefs. Exiting asks for confirmation before logging out and
 * quitting, and changing player reloads scene index 1.
 */
using UnityEngine;


/// <summary>
/// 主界面功能菜单脚本
/// </summary>
public class SystemSet : MonoBehaviour
{
    private void OnMusicSet()
    {
        PlayerPrefs.SetString("Music_Back", "Off");
    }

    private void OnMusicEffectSet()
    {
        PlayerPrefs.SetString("Music_Effect", "Off");
    }


    private void OnNetPlayerSet()
    {
        PlayerPrefs.SetInt("NetPlayer_Num", 15);
    }
    private void OnExitGame()
    {
        MessageBox MsgB = new MessageBox();
        MsgB.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2), gameObject,
            delegate()
            {
                CClientSendMessage.SendLogout();
                Application.Quit();
            },
            null);
    }

    private void OnChangePlayer()
    {
        Application.LoadLevel(1);
    }
}
