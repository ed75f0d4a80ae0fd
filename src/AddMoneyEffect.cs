/*
 * Pools floating money-number effects. InitCount prewarms the pool. Play takes a hidden instance
 * from m_Cache, or reuses the oldest running one if the pool is empty, then positions it, sets its
 * digits and adds it to m_Values. Each frame, Update moves every running instance upward, fades it
 * and raises its depth. Once an instance has run longer than m_fTime, it goes back to the cache.
 * DestoryAll destroys every instance and then this object.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;
public class AddMoneyEffect : MonoBehaviour {
    public GameObject m_Prefab;
    public float m_fSpeed = 20;
    public float m_fTime = 2.0f;

    /// <summary>
    /// Digit lookup table used by TransNumToString.
    /// </summary>
    private string[] m_Nums = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    /// <summary>
    /// m_Cache holds hidden, inactive instances. m_Values holds running ones in start order, so
    /// index 0 is the oldest.
    /// </summary>
    private Queue<MoneyNum> m_Cache = new Queue<MoneyNum>();
    private List<MoneyNum> m_Values = new List<MoneyNum>();

    private void Update()
    {
        for (int i = 0; i < m_Values.Count; i++)
        {
            // Distance moved this frame. For example, a speed of 20 with a 0.05 s frame gives 1
            // unit.
            float fDis = m_fSpeed * Time.deltaTime;
            MoneyNum num = m_Values[i];
            num.fCurrentTime += Time.deltaTime;
            Vector3 pos = num.gameObject.transform.position;
            pos.y += fDis;
            num.gameObject.transform.position = pos; ;
            // Alpha falls linearly from 1 to 0 over m_fTime. For example, with m_fTime 2 and 0.5 s
            // elapsed, alpha is 0.75.
            num.Num.color.a = 1 - num.fCurrentTime / m_fTime;
            // The cast truncates, so while fDis is below 1 the depth does not change.
            num.Num.depth += (int)fDis;
            num.Img.color.a = 1 - num.fCurrentTime / m_fTime;
            num.Img.depth += (int)fDis;

            if (num.fCurrentTime > m_fTime)
            {
                m_Values.RemoveAt(i);
                // Step back so the element that shifted into slot i is not skipped.
                i--;
                Cache(num);
            }
        }
    }

    public void InitCount(int count)
    {
        for (int i = 0; i < count; i++)
        {
            CreateMoneyEffect();
        }
    }

    public void Play(int damgeNum, Vector3 pos)
    {
        // A new instance is created only when nothing is cached and nothing is running. If the
        // cache is empty but effects are running, the oldest running one is taken instead.
        if (m_Cache.Count <= 0 && m_Values.Count <= 0)
        {
            CreateMoneyEffect();
        }
        MoneyNum num = null;
        if (m_Cache.Count > 0)
        {
            num = m_Cache.Dequeue();
            num.gameObject.SetActive(true);
        }
        else
        {
            num = m_Values[0];
            m_Values.RemoveAt(0);
        }

        // Fixed screen offset from the requested position.
        pos.x -= 220;
        pos.y += 100;
        num.gameObject.transform.position = pos;
        num.Num.text = TransNumToString(damgeNum);
        // Depth restarts at 0 so the per-frame increments in Update build up from a known value.
        num.Num.depth = 0;
        num.Img.depth = 0;
        m_Values.Add(num);
        
        num.gameObject.SetActive(true);
        num.Num.visible = true;
        num.Img.visible = true;
    }
    private void CreateMoneyEffect()
    {
        GameObject value = GameObject.Instantiate(m_Prefab) as GameObject;
        Cache(value.GetComponent<MoneyNum>());
    }
    private string TransNumToString(int damgeNum)
    {
        // Builds the decimal string from the lowest digit up. For example, 305 gives "5", then
        // "05" with i = 30, then "305" with i = 3. An input of 0 gives "0".
        string a = m_Nums[damgeNum % 10];
        for (int i = damgeNum / 10; i != 0; i /= 10)
        {
            a = m_Nums[i % 10] + a;
        }
        return a;
    }

    private void Cache(MoneyNum value)
    {
        // Hides the instance, deactivates it and zeroes its timer so a later Play starts the fade
        // from the beginning.
        value.Num.visible = false;
        value.Img.visible = false;
        value.gameObject.SetActive(false); 
        value.fCurrentTime = 0;
        m_Cache.Enqueue(value);
    }

    /// <summary>
    /// Empties both collections, destroying each instance's GameObject, sets m_Values to null and
    /// finally destroys this GameObject.
    /// </summary>
    public void DestoryAll()
    {

        if (m_Cache != null)
        {
            while (m_Cache.Count > 0)
            {
                MoneyNum value = m_Cache.Dequeue();
                if(value!=null)
                {
                    GameObject.Destroy(value.gameObject);
                    value = null;
                }
            }

            m_Cache.Clear();
        }

        if (m_Values != null)
        {
            for (int i = 0; i < m_Values.Count; i++)
            {
                MoneyNum value = m_Values[i];
                if (value != null)
                {
                    GameObject.Destroy(value.gameObject);
                    value = null;
                    m_Values[i] = null;
                }
            }

            m_Values.Clear();
            m_Values = null;
        }

        GameObject.Destroy(gameObject);
    }
}
