/*
 * Builds and updates a horizontal row of life ball instances under Parent, each 30 units right of
 * the previous one. InitLifeBall creates the starting row, AddLife appends more, and
 * RefreshLifeBall recolours the first mTotalLife balls. All three share mList, whose order matches
 * the x positions, and mTotalLife, the count of balls placed.
 */
using System.Collections;

using UnityEngine;

public class LifeBallControl : MonoBehaviour
{
    public GameObject Parent;
    public GameObject LBPrefab;
    private int mTotalLife;

    /// <summary>
    /// Index i holds the ball at x = i * 30; RefreshLifeBall reads entries 0 to mTotalLife - 1, so
    /// mList must hold at least that many.
    /// </summary>
    private ArrayList mList = new ArrayList();


    //创建一个生命球；
    private GameObject CreateLifeBall()
    {
        Transform tran = LBPrefab.transform;
        GameObject obj = Instantiate(LBPrefab, tran.position, tran.rotation) as GameObject;
        obj.transform.parent = Parent.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);

        return obj;
    }

    //初始化生命球；
    public void InitLifeBall(int totallife, int curlife)
    {
        mTotalLife = totallife;

        for (int i = 0; i < totallife; i++)
        {
            GameObject obj = CreateLifeBall();
            obj.transform.localPosition = new Vector3(i * 30, 0, 0);

            mList.Add(obj);

            LifeBall ball = obj.GetComponent<LifeBall>();
            if (ball != null)
            {
                ball.SetFlag(0);

                // Each ball is first set gray and those below curlife are turned red; totallife 5
                // with curlife 3 gives red balls at x 0, 30 and 60 and gray ones at 90 and 120.
                if (i < curlife)
                {
                    ball.SetFlag(1);
                }
            }
        }
    }

    //增加生命球；
    public void AddLife(int addlife)
    {
        // The total is raised before placement, so new balls are placed after the previous count
        // using the same 30-unit spacing.
        mTotalLife = mTotalLife + addlife;

        for (int i = 0; i < addlife; i++)
        {
            GameObject obj = CreateLifeBall();
            obj.transform.localPosition = new Vector3((mTotalLife - addlife + i) * 30, 0, 0);
            mList.Add(obj);

            LifeBall ball = obj.GetComponent<LifeBall>();
            if (ball != null)
            {
                // Added balls are always red whatever the current life until RefreshLifeBall runs;
                // after InitLifeBall(5, 3), AddLife(2) gives a total of 7 and places the new balls
                // at x 150 and 180.
                ball.SetFlag(1);
            }
        }
    }

    //刷新生命球的显示；
    public void RefreshLifeBall(int curlife)
    {
        // Here balls below curlife get flag 1, the same mapping used in InitLifeBall.
        for (int i = 0; i < mTotalLife; i++)
        {
            GameObject obj = mList[i] as GameObject;
            LifeBall ball = obj.GetComponent<LifeBall>();
            if (ball != null)
            {
                if (i < curlife)
                {
                    ball.SetFlag(1);
                }
                else
                {
                    ball.SetFlag(0);
                }
            }
        }
    }
}
