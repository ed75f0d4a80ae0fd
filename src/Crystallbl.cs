/*
 * Tweens its GameObject toward a target position while fading its color to transparent green, then
 * destroys the object when the move ends.
 */
using UnityEngine;


    public class Crystallbl : MonoBehaviour
    {
        public float Speed = 0;
        private Vector3 mFromPos;
        private Vector3 mToPos;
        public void Init(Vector3 vFromPos, Vector3 vToPos)
        {
            mFromPos = vFromPos;
            mToPos = vToPos;
            float fDis = Vector3.Distance(mFromPos, mToPos);

            // Duration is distance over 50, so 100 units takes 2 seconds; the color tween shares
            // that duration.
            TweenPosition Twps = TweenPosition.Begin(this.gameObject, fDis / 50f, mToPos);
            Twps.callWhenFinished = "OnMoveFinished";
            TweenColor twc = TweenColor.Begin(this.gameObject, fDis / 50f, new Color(0, 1, 0, 0));
        }

        void OnMoveFinished()
        {
            Destroy(this.gameObject);
        }
    }
