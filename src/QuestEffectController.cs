using UnityEngine;

/// <summary>
/// The quest animation: it shows the effect of one event (a quest accepted or finished, a daily
/// quest accepted or finished, a level up) and removes itself Duration seconds later.
/// </summary>
public class QuestEffectController : MonoBehaviour
{
    public GameObject AcceptedEffect;
    public GameObject FinishedEffect;
    public GameObject DailyAcceptedEffect;
    public GameObject DailyFinishedEffect;
    public GameObject LevelUpEffect;
    public float Duration = 2f;

    public void PlayAcceptedEffect()
    {
        Play(AcceptedEffect);
    }

    public void PlayFinishedEffect()
    {
        Play(FinishedEffect);
    }

    public void PlayDailyAcceptedEffect()
    {
        Play(DailyAcceptedEffect);
    }

    public void PlayDailyFinishedEffect()
    {
        Play(DailyFinishedEffect);
    }

    public void PlayLevelUp()
    {
        Play(LevelUpEffect);
    }

    private void Play(GameObject effect)
    {
        GameObject[] effects = { AcceptedEffect, FinishedEffect, DailyAcceptedEffect, DailyFinishedEffect, LevelUpEffect };
        foreach (GameObject go in effects)
        {
            if (go != null)
            {
                go.SetActive(go == effect);
            }
        }
        Destroy(gameObject, Duration);
    }
}
