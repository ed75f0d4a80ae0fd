using UnityEngine;

/// <summary>
/// The result window of a field boss fight: who dealt the killing blow, marked when it was the
/// player; its exit button goes back to the hall.
/// </summary>
public class FieldBossSummaryUI : MonoBehaviour
{
    public UILabel KillerNameLabel;
    public GameObject KillerMark;

    public void Open(bool isKiller, string killerName)
    {
        gameObject.SetActive(true);
        KillerNameLabel.text = killerName;
        KillerMark.SetActive(isKiller);
    }

    void OnExit()
    {
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }
}
