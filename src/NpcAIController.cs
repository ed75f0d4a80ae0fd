/*
 * Drives a wandering NPC through a timer-and-flag state loop that relies on an external caller to
 * invoke Update. When no state is in progress, it picks standing or running at random and starts
 * it. Standing plays an idle animation for a random number of seconds. Running moves the
 * CityObject to a random point near its initial position and ends once the object reports that it
 * has stopped. bProsess marks a state as in progress until its end condition is met.
 */
using System;
using UnityEngine;

public class NpcAIController
{
    private CityObject mCityObj;
    private E_NPC_AI_STATE mCurrState;
    private Vector3 mInitPos = Vector3.zero;
    /// <summary>
    /// These defaults are overwritten by InitData.
    /// </summary>
    private float mStandMinTime = 2.0f;
    private float mStandMaxTime = 5.0f;
    private int mRadius = 300;

    private Vector3 mStopPos;
    private float mStandTime;
    private float mStandBeginTime;

    private bool bMoving;
    private bool bProsess;
    /// <summary>
    /// Update does nothing until InitData sets this flag.
    /// </summary>
    public bool Working;

    public void DestroyAll()
    {
        // Once the object is cleared, ProssNextAI returns early and no new state starts.
        mCityObj = null;
    }

    public void InitData(CityObject obj, Vector3 pos, float minTime,
        float maxTime, int radius)
    {
        mCityObj = obj;
        mInitPos = pos;
        mStandMinTime = minTime;
        mStandMaxTime = maxTime;
        mRadius = radius;

        Working = true;
    }

    public void Update()
    {
        if (!Working)
        {
            return;
        }

        if (bProsess)
        {
            switch (mCurrState)
            {
                case E_NPC_AI_STATE.E_STAND:
                    // Estimate the standing time comsumption
                    if (Time.time - mStandBeginTime >= mStandTime)
                    {
                        mCurrState = E_NPC_AI_STATE.E_NONE;
                        bProsess = false;
                    }
                    break;
                case E_NPC_AI_STATE.E_RUN:
                    // Estimate the moving time comsumption
                    if (!mCityObj.Moving)
                    {
                        mCurrState = E_NPC_AI_STATE.E_NONE;
                        bProsess = false;
                    }
                    break;
            }
        }
        else
        {
            RandomNextAI();
        }
    }

    private void RandomNextAI()
    {
        if (bProsess)
        {
            return;
        }

        // Random the next ai state
        int randomNum = UnityEngine.Random.Range(1, 100);
        // The integer overload of Random.Range excludes the upper bound, so it yields 1..99. That
        // gives 49 even values for standing and 50 odd values for running.
        if (randomNum % 2 == 0)
        {
            mCurrState = E_NPC_AI_STATE.E_STAND;
        }
        else
        {
            mCurrState = E_NPC_AI_STATE.E_RUN;
        }

        // To execute current state
        ProssNextAI();
    }

    // To execute the next ai state
    private void ProssNextAI()
    {
        // If there is no object, bProsess stays false, so Update will try again on the next frame.
        if (mCityObj == null)
        {
            return;
        }
        
        switch (mCurrState)
        {
            case E_NPC_AI_STATE.E_STAND:
                mCityObj.PlayIdle1();
                // The float overload of Random.Range includes both bounds, so with the defaults
                // the stand lasts between 2 and 5 seconds.
                mStandTime = UnityEngine.Random.Range(mStandMinTime, mStandMaxTime);
                mStandBeginTime = Time.time;
                break;
            case E_NPC_AI_STATE.E_RUN:
                mCityObj.BeginMove(GetStopPos());
                break;
        }

        // Set the ai has been executed already
        bProsess = true;
    }

    // Caculate the next brfore stop postion
    private Point GetStopPos()
    {
        // The offsets use the integer overload of Random.Range, so each axis gets a whole number
        // from -mRadius to mRadius - 1 within a square around mInitPos. For example, an initial
        // position of (100, 50) with offsets (-20, 250) gives (80, 300). The z coordinate is not
        // used.
        Point retV = new Point();
        float stop_random_x = UnityEngine.Random.Range(-mRadius, mRadius);
        float stop_random_y = UnityEngine.Random.Range(-mRadius, mRadius);

        retV.x = mInitPos.x + stop_random_x;
        retV.y = mInitPos.y + stop_random_y;

        return retV;
    }
}
