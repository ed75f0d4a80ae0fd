/*
 * Spins the object about Z using unscaled time while bPlay is set.
 */
using UnityEngine;

public class CircleRotation : IgnoreTimeScale {
    public bool bPlay = false;
    private float mFactor;

    public float duration = 1.0f;

    void Update()
    {
        if (bPlay)
        {
            float deltaTime = UpdateRealTimeDelta();
            // Half a turn per duration seconds, so with duration 1 two seconds give 360 degrees.
            mFactor += 1f / duration * deltaTime;
            transform.localEulerAngles = new Vector3(0, 0, 180f * mFactor);
        }
    }
}
