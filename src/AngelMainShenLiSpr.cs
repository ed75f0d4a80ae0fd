/*
 * Tweens its object to the target point over distance/Speed seconds, with distance measured from
 * the given start point (100 units at Speed 50 takes 2 s), then destroys the object when the tween
 * finishes.
 */
using UnityEngine;

public class AngelMainShenLiSpr : MonoBehaviour
{
    public float Speed;
    Vector3 mFromPos;
    Vector3 mToPos;


    public void Init(Vector3 vFromPos,Vector3 vToPos)
    {
        mFromPos = vFromPos;
        mToPos = vToPos;
        float dis = Vector3.Distance(mFromPos, mToPos);
        TweenPosition tp = TweenPosition.Begin(this.gameObject, dis / Speed, mToPos);
        tp.callWhenFinished = "OnMoveFinished";
    }
    
    void OnMoveFinished()
    {
        Destroy(this.gameObject);
    }
}
