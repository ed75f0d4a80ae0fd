/*
 * Passes city standing and move requests to the MoveControl found on the same GameObject during
 * Awake.
 */
using UnityEngine;


public class CityPlayerControl : MonoBehaviour
{
    private MoveControl m_MoveControl;

    private void Awake()
    {
        m_MoveControl = GetComponent<MoveControl>();        
    }

    public void InitCityStand()
    {
        m_MoveControl.CityStand();        
    }

    public void PlayerMove(Vector3 vDir, bool bSendMsg)
    {        
        // BeginMove gets the direction, with 0, null, null and false as its other arguments.
        m_MoveControl.BeginMove(0, null, vDir, null,false);
    }

    public void DestoryAll()
    {
        if (m_MoveControl != null)
        {
            m_MoveControl = null;
        }
    }
}
