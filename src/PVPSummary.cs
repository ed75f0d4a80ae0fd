using UnityEngine;

/// <summary>
/// The result window of a fight against players: the win or the lose window, with what the
/// server gave for it, and the ladder multiplier where the ladder counts; its exit button leaves
/// the fight as the scene's exit does.
/// </summary>
public class PVPSummary : MonoBehaviour
{
    public GameObject WinWindow;
    public GameObject LoseWindow;
    public GameObject LadderWindow;
    public UILabel PrestigeLabel;
    public UILabel HonorLabel;
    public UILabel ScoreLabel;
    public UILabel MedalLabel;
    public UILabel LadderLabel;
    public UILabel LevelLabel;

    public void PvpOpen(bool win, long prestige, long honor, long score, long medal)
    {
        Open(win);
        PrestigeLabel.text = prestige.ToString();
        HonorLabel.text = honor.ToString();
        ScoreLabel.text = score.ToString();
        MedalLabel.text = medal.ToString();
    }

    public void LadderOpen(bool win, float multiple)
    {
        LadderWindow.SetActive(true);
        LadderLabel.text = multiple.ToString();
    }

    public void AsyncOpen(bool win)
    {
        Open(win);
    }

    public void GangGvGResultPanel(bool win)
    {
        Open(win);
    }

    public void PvpSevenOpen(bool win, int level)
    {
        Open(win);
        LevelLabel.text = level.ToString();
    }

    public void PvpGhostOpen(bool win)
    {
        Open(win);
    }

    public void ConvoyEnd(bool win)
    {
        Open(win);
    }

    public void ChallengeBossEnd(bool win)
    {
        Open(win);
    }

    void OnExit()
    {
        SceneControl.mSelf.OnExitScene();
    }

    private void Open(bool win)
    {
        SceneControl.mSelf.StopUniqueSkillEffect();
        WinWindow.SetActive(win);
        LoseWindow.SetActive(!win);
        SceneControl.mSelf.UIExitButton.SetActive(false);
    }
}
