using UnityEngine;

/// <summary>
/// The win window of a stage of the scene-through challenge: the stage, the time it took, the best
/// combo and the most kills; its exit button goes back to the hall.
/// </summary>
public class SceneThroughSummaryUIWin : MonoBehaviour
{
    public UILabel IndexLabel;
    public UILabel PassTimeLabel;
    public UILabel MaxComboLabel;
    public UILabel MaxKillLabel;

    public void Open(int sceneThroughIndex, int passTime, int maxCombo, int maxKill)
    {
        gameObject.SetActive(true);
        IndexLabel.text = sceneThroughIndex.ToString();
        PassTimeLabel.text = passTime.ToString();
        MaxComboLabel.text = maxCombo.ToString();
        MaxKillLabel.text = maxKill.ToString();
    }

    void OnExit()
    {
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }
}
