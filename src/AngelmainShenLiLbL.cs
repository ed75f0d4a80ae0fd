/*
 * Moves a label toward the target point while fading it to transparent green, both over
 * distance/50 seconds (100 units take 2 s), then destroys it when the move finishes.
 */
using UnityEngine;

public class AngelmainShenLiLbL : MonoBehaviour
{
    public float Speed;
    Vector3 mFromPos;
    Vector3 mToPos;

    public void Init(Vector3 vFromPos, Vector3 vToPos)
    {
        mFromPos = vFromPos;
        mToPos = vToPos;
        float dis = Vector3.Distance(mFromPos, mToPos);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, dis / 50f, mToPos);
        tp.callWhenFinished = "OnMoveFinished";
        TweenColor.Begin(this.gameObject, dis / 50f, new Color(0.0f, 1.0f, 0.0f, 0.0f));

    }

    void OnMoveFinished()
    {
        Destroy(this.gameObject);
    }
}
