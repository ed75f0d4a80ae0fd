/*
 * Animates the searching indicator's dots, with steps 0.3 seconds apart. Each step shows one more
 * dot, and once all are shown the next step hides them all. Update starts a step only when none is
 * pending, and enabling resets to no dots.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 搜索中的gameObjectController ，用来控制里面的label切换
/// </summary>
public class ExchangeSearchingController : UnityEngine.MonoBehaviour 
{
    public GameObject[] Dots;
    bool isWaiting = false;
    int activeCount=0;

    void OnEnable()
    {
        for (int i = 0; i < Dots.Length; i++)
        {
            GameObjectOperator.SetGameObjectUnActive(Dots[i]);
        }
        isWaiting = false;
        activeCount = 0;
    }

    void Update()
    {
        if (isWaiting)
        {
            return;
        }
        isWaiting = true;
        StartCoroutine(WaitToDoSomething()); 
    }

    IEnumerator WaitToDoSomething()
    {
        // With three dots the visible count cycles 1, 2, 3, 0.
        if (activeCount == Dots.Length)
        {
            for (int i = 0; i < Dots.Length; i++)
            {
                GameObjectOperator.SetGameObjectUnActive(Dots[i]);
            }
            activeCount = 0;
        }
        else 
        {
            activeCount++;
            for (int i = 0; i < activeCount; i++)
            {
                GameObjectOperator.SetGameObjectActive(Dots[i]);
            }
        }
        yield return new WaitForSeconds(0.3f);
        isWaiting = false;
    }
}
