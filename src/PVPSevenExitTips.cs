/*
 * Fills and handles the exit confirmation shown during a battle. Start reads the exit reason
 * stored on the 7v7 manager, Init maps it to text ids for InfoView, and None hides the panel. The
 * left button leaves the 7v7 or gang battle; the right one clears the stored reason, destroys the
 * panel and resumes the battle.
 */
using UnityEngine;

public class PVPSevenExitTips : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_First;
    public UILabel Label_Second;
    public UILabel Label_LeftButton;
    public UILabel Label_RightButton;

    void Start()
    {
        if (Client.PvpSevenMgr != null)
        {
            Init(Client.PvpSevenMgr.BattleExitType);
        }

        if (Label_Title != null)
        {
            // The title is hidden again after Init, so it stays hidden even though InfoView fills
            // its text.
            Label_Title.gameObject.SetActive(false);
        }
    }

    void Init(ENUM_BATTLE_EXIT_TYPE exitType)
    {
        if (Label_Title != null)
        {
            Label_Title.gameObject.SetActive(false);
        }

        switch (exitType)
        {
            case ENUM_BATTLE_EXIT_TYPE.None:
                gameObject.SetActive(false);
                break;
            case ENUM_BATTLE_EXIT_TYPE.FailExit:
                // Only the first-line text differs between the three reasons; the other four ids
                // are shared.
                InfoView(47356, 47406, 47352, 47356, 47357);
                break;
            case ENUM_BATTLE_EXIT_TYPE.ActiveExit:
                InfoView(47356, 47351, 47352, 47356, 47357);
                break;
            case ENUM_BATTLE_EXIT_TYPE.GVGExit:
                InfoView(47356, 47407, 47352, 47356, 47357);
                break;
        };
    }

    void InfoView(int title, int first, int second, int left, int right)
    {
        if (Label_Title != null)
        {
            Label_Title.text = CDataMgr.GetText(title);
        }
        if (Label_First != null)
        {
            if (Client.PvpSevenMgr.BattleExitType == ENUM_BATTLE_EXIT_TYPE.FailExit)
            {
                // Every matching reward row overwrites the label, so the last row whose level
                // range fits wins; with no match, the label keeps its previous text.
                for (int i = 0; i < CDataMgr.SevenKillReward.GetRecordCount(); i++)
                {
                    if (Client.ClientRole.level >= CDataMgr.SevenKillReward.GetDataByNumber<int>(i, WDB_SevenKillReward.MinLevel) && Client.ClientRole.level <= CDataMgr.SevenKillReward.GetDataByNumber<int>(i, WDB_SevenKillReward.MaxLevel))
                    {
                        // The fail text takes that row's Fail_Num_1 value as its placeholder.
                        Label_First.text = string.Format(CDataMgr.GetText(first), CDataMgr.SevenKillReward.GetDataByNumber<int>(i, WDB_SevenKillReward.Fail_Num_1));
                    }
                }
            }
            else if (Client.PvpSevenMgr.BattleExitType == ENUM_BATTLE_EXIT_TYPE.ActiveExit)
            {
                Label_First.text = CDataMgr.GetText(first);
            }
            else if (Client.PvpSevenMgr.BattleExitType == ENUM_BATTLE_EXIT_TYPE.GVGExit)
            {
                Label_First.text = CDataMgr.GetText(first);
            }
        }
        if (Label_Second != null)
        {
            Label_Second.text = CDataMgr.GetText(second);
        }
        if (Label_LeftButton != null)
        {
            Label_LeftButton.text = CDataMgr.GetText(left);
        }
        if (Label_RightButton != null)
        {
            Label_RightButton.text = CDataMgr.GetText(right);
        }
    }

    void OnClickLeft()
    {
        if (Client.CurrentScene.PvpType == (int)PVP_TYPE.SEVENPK_BATTLE)
        {
            CClientSendMessage.SendBattleQuiteMessage();
        }
        else if (Client.CurrentScene.PvpType == (int)PVP_TYPE.GVG_BATTLE)
        {
            if (SceneControl.mSelf != null)
            {
                // Without a SceneControl, the quit is sent directly, NextScene is set and
                // QuitGangGvG is invoked after two seconds.
                SceneControl.mSelf.OnExitScene();
            }
            else
            {
                CClientSendMessage.SendGangGvGQuitBattle();
                Client.NextScene = "QuitGangGvG";
                Invoke("QuitGangGvG", 2);
            }
        }
    }

    void OnClickRight()
    {
        // Unity destroys the object at the end of the frame, so ContinueBattle below still runs.
        Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.None;
        Destroy(gameObject);
        SceneControl.mSelf.ContinueBattle();
    }
}
