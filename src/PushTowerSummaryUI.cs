using UnityEngine;

/// <summary>
/// The result window of a tower push: won or lost, the kills, the deaths and the score; its exit
/// button goes back to the hall.
/// </summary>
public class PushTowerSummaryUI : MonoBehaviour
{
    public GameObject WinTitle;
    public GameObject LoseTitle;
    public UILabel KillCountLabel;
    public UILabel DeadCountLabel;
    public UILabel ScoreLabel;

    /// <summary>
    /// A result of 1 is a win.
    /// </summary>
    public void Open(int result, int killCount, int deadCount, int score)
    {
        gameObject.SetActive(true);
        WinTitle.SetActive(result == 1);
        LoseTitle.SetActive(result != 1);
        KillCountLabel.text = killCount.ToString();
        DeadCountLabel.text = deadCount.ToString();
        ScoreLabel.text = score.ToString();
    }

    void OnExit()
    {
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }
}
