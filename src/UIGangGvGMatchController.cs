/*
 * Plays a matchmaking animation. The enemy name label cycles through the given gang names every
 * spaceTime seconds for about scrollTime seconds, then shows the real target and destroys the
 * panel two seconds later. A null or empty name list does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGangGvGMatchController : MonoBehaviour
{
    private const int scrollTime = 5;

    public UILabel mMyGangName;
    public UILabel mEnemyGangName;

    private int curTime;

    private List<string> mGangNameList;
    private string mSelfName;
    private string mTargetName;

    private int curNameIndex;
    private int maxNameIndex;

    private float spaceTime = .2f;

    public void InitiateMatch(List<string> gangNameList, string myGangName, string targetGangName)
    {
        if (gangNameList == null || gangNameList.Count == 0)
        {
            return;
        }

        mMyGangName.text = myGangName;

        mGangNameList = gangNameList;
        mTargetName = targetGangName;

        // The number of name changes shown before the target name appears.
        curTime = (int)(scrollTime / spaceTime);
        curNameIndex = 0;
        maxNameIndex = gangNameList.Count;

        InvokeRepeating("StartScroll", 0.2f, spaceTime);
    }

    void StartScroll()
    {
        if (curTime == 0)
        {
            mEnemyGangName.text = mTargetName;
            CancelInvoke("StartScroll");

            StartCoroutine(AutoClose(2));
            return;
        }

        mEnemyGangName.text = mGangNameList[curNameIndex];
        // The index wraps around the list, e.g. with 3 names it runs 0, 1, 2, 0.
        curNameIndex = (curNameIndex + 1) % maxNameIndex;
        curTime--;
    }

    IEnumerator AutoClose(float waitSeconds)
    {
        yield return new WaitForSeconds(waitSeconds);
        OnClose();
    }

    void OnClose()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Stops the repeating call if the panel is destroyed before the countdown reaches zero.
        CancelInvoke("StartScroll");
    }

}
