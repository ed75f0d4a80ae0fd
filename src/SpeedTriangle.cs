/*
 * Runs a chase light over pairs of triangle sprites, lighting the same index in left and right
 * together. While the mode is all, Update adds Speed times the frame time to mCurrLength and steps
 * the light one place per LengthNext, wrapping by left.Length; with the defaults 500 and 100 that
 * is about five steps a second. StopTriangle switches to a fixed group, which parks the light on
 * that pair.
 */
using UnityEngine;

public class SpeedTriangle : MonoBehaviour {

    public UISprite[] left;
    public UISprite[] right;
    public GroupMoving MovingRoll;
    public float Speed = 500;
    public float LengthNext = 100;
    private float mCurrLength;

    private enum mMoveGroupNum
    {
        first,
        second,
        third,
        fourth,
        all
    };

    /// <summary>
    /// Starting at all makes the light chase from the first frame until StopTriangle is called.
    /// </summary>
    private mMoveGroupNum mCurrentMoveGroup = mMoveGroupNum.all;

    private int mLight;
    private static string[] LightImage = { "triangle_no", "triangle_on" };

    void Start()
    {
        SetLightOn(0);
    }

    void Update()
    {
        float v = 0;
        // Group cases relight their pair only if it is not already on, and they leave v at 0. An
        // index outside 0 to 4 matches no case, so the light freezes where it is.
        switch (mCurrentMoveGroup)
        {
            case mMoveGroupNum.first:
                if (!left[0].spriteName.Equals(LightImage[1])) 
                {
                    v = 0;
                    SetLightOn(0);
                }
                break;
            case mMoveGroupNum.second:
                if (!left[1].spriteName.Equals(LightImage[1])) 
                {
                    v = 0;
                    SetLightOn(1);
                }
                break;
            case mMoveGroupNum.third:
                if (!left[2].spriteName.Equals(LightImage[1])) 
                {
                    v = 0;
                    SetLightOn(2);
                }
                break;
            case mMoveGroupNum.fourth:
                if (!left[3].spriteName.Equals(LightImage[1]))
                {
                    v = 0;
                    SetLightOn(3);
                }
                break;
            case mMoveGroupNum.all:
                v = Speed;
                break;
        }

        mCurrLength += v * Time.deltaTime;

        // Moves the light at most one step per frame, and the leftover length carries into the
        // next frame.
        if (mCurrLength > LengthNext)
        {
            SetLightOn(mLight + 1);
            mCurrLength -= LengthNext;
        }
    }


    void StopTriangle(int groupIdx)
    {
        // Values 0 to 3 pick a pair and 4 means all.
        mCurrentMoveGroup = (mMoveGroupNum)groupIdx;
    }

    /// <summary>
    /// Turns off the currently lit pair before lighting pair n mod left.Length. right needs at
    /// least as many entries as left.
    /// </summary>
    void SetLightOn(int n)
    {
        n %= left.Length;

        left[mLight].spriteName = LightImage[0];
        left[mLight].MakePixelPerfect();

        right[mLight].spriteName = LightImage[0];
        right[mLight].MakePixelPerfect();

        mLight = n;
        left[mLight].spriteName = LightImage[1];
        left[mLight].MakePixelPerfect();

        right[mLight].spriteName = LightImage[1];
        right[mLight].MakePixelPerfect();
    }
}
