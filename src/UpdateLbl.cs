/*
 * Moves this object to a target while fading it to a transparent green, then destroys itself when
 * the move ends or when it is disabled.
 */
using UnityEngine;



public class UpdateLbl : MonoBehaviour {

    public float Speed;
    private Vector3 mFromPos;
    private Vector3 mToPos;

    public void Init(Vector3 vFromPos, Vector3 vToPos)
    {
        if (this == null || gameObject == null)
        {
            return;
        }
        mFromPos = vFromPos;
        mToPos = vToPos;
        float tDistance = Vector3.Distance(mFromPos, mToPos);

        // Duration is distance over Speed, so 200 units at Speed 100 takes 2 seconds. mFromPos
        // only sets that distance, and a Speed of 0 gives an infinite duration.
        TweenPosition tTP = TweenPosition.Begin(gameObject, tDistance / Speed, mToPos);
        tTP.callWhenFinished = "OnMoveFinished";

        // Alpha goes to 0 over the same duration, so the label fades out as it arrives.
        TweenColor.Begin(gameObject, tDistance / Speed, new Color(111.0f/255,1,33.0f/255,0));

  

    }

    void OnDisable()
    {
        GameObject.Destroy(gameObject);
    }

    void OnMoveFinished()
    {
        GameObject.Destroy(gameObject);
    }
}
