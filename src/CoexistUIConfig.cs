/*
 * Serializable settings that slide two UI objects between a shared centre point and their own
 * target positions with NGUI TweenPosition. DoMove sends both to their targets at once; the
 * Reset*Move methods tween one back to centre, and DoReset1 and DoReset2 snap one there instantly.
 */
using UnityEngine;

[System.Serializable]
public class CoexistUIConfig
{
    public GameObject firstOpen;
    public GameObject firstOpenMove;
    public Vector3 firstTo;
    public GameObject secondOpen;
    public GameObject secondOpenMove;
    public Vector3 secondTo;
    /// <summary>
    /// TweenPosition.Begin takes this as the tween duration in seconds, so a larger value gives a
    /// slower move.
    /// </summary>
    public float ui_move_speed = 0.2f;

    /// <summary>
    /// Shared by every instance: the local position (0, 0, -5) that the reset methods return to.
    /// </summary>
    static Vector3 centre = Vector3.back * 5.0f;

    public void DoMove()
    {
        TweenPosition tp1 = TweenPosition.Begin(firstOpenMove, ui_move_speed, firstTo);
        tp1.method = UITweener.Method.Linear;
        TweenPosition tp2 = TweenPosition.Begin(secondOpenMove, ui_move_speed, secondTo);
        tp2.method = UITweener.Method.Linear;
    }

    public void DoReset1Move()
    {
        if (firstOpenMove != null)
        {
            TweenPosition tp1 = TweenPosition.Begin(firstOpenMove, ui_move_speed, centre);
            tp1.method = UITweener.Method.Linear;
        }
    }
    
    public void DoReset1()
    {
        if (firstOpenMove != null)
        {
            // Disabling the tween after the snap keeps a running tween from pulling the object
            // away from centre again.
            firstOpenMove.transform.localPosition = centre;
            TweenPosition tp1 = firstOpenMove.GetComponent<TweenPosition>();
            if (tp1 != null)
            {
                tp1.enabled = false;
            }
        }
    }

    public void DoReset2()
    {
        if (secondOpenMove != null)
        {
            secondOpenMove.transform.localPosition = centre;
            
            TweenPosition tp2 = secondOpenMove.GetComponent<TweenPosition>();
            
            if (tp2 != null)
            {
                tp2.enabled = false;
            }
        }
    }

    public void DoReset2Move()
    {
        if (secondOpenMove != null)
        {
            TweenPosition tp2 = TweenPosition.Begin(secondOpenMove, ui_move_speed, centre);
            tp2.method = UITweener.Method.Linear;  
        }
    }

}
