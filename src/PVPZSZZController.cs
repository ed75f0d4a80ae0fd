using UnityEngine;
using net_protocol;

/// <summary>
/// The panel of the ZSZZ PvP match: opened over the PVP scene's back in place of the hall, it shows whether the
/// player waits in the match queue (bEnterMatch) as the server reports it.
/// </summary>
public class PVPZSZZController : MonoBehaviour
{
    public GameObject m_MatchingTip;
    public bool bEnterMatch = false;

    public void EnterPvP()
    {
        PVPController.mSelf.m_PvpBack.SetActive(true);
        PVPController.mSelf.m_PvpHall.SetActive(false);
        gameObject.SetActive(true);
        SetMatching(false);
    }

    /// <summary>
    /// The hall's ZSZZ button.
    /// </summary>
    public void OnEnterPvpZSZZ()
    {
        EnterPvP();
    }

    public void EnterMatch()
    {
        SetMatching(true);
    }

    public void OnQuitMatch()
    {
        SetMatching(false);
    }

    public void OnSuccessMatch(S2CRoomPvpMatchSuccess data)
    {
        SetMatching(false);
    }

    private void SetMatching(bool matching)
    {
        bEnterMatch = matching;
        GameObjectOperator.SetGameObjectActive(m_MatchingTip);
        if (!matching)
        {
            GameObjectOperator.SetGameObjectUnActive(m_MatchingTip);
        }
    }
}
