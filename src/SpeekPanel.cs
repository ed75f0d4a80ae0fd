/*
 * Keeps a pool of speech-bubble instances made from Prefab under the UISpeek object, keyed by
 * integer IDs from 1 upwards. Speek gets a bubble through GetInfo, which reuses the bubble for the
 * given ID while it is visible, else any hidden one, else a new one. It returns the ID actually
 * used so the caller can pass it to UnVisible later. InitSpeakInfo can create hidden bubbles ahead
 * of time, and DestoryAll tears down the pool and the panel itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeekPanel : MonoBehaviour
{
    //参数
    public GameObject Prefab;
    private Dictionary<int, SpeekInfo> m_lSpeekInfos;
    private Transform m_ParentTransform;

    void Awake()
    {
        SetParent();
    }

    public int Speek(int id, string context, int time, MoveControl moveControl, float dir)
    {
        // Empty text or a non-positive time is rejected with 0, which UnVisible treats as no
        // bubble.
        if (context != null && context != string.Empty && time > 0)
        {
            SpeekInfo PopupInfo = GetInfo(id);

            if (PopupInfo != null)
            {
                PopupInfo.Speek(context, time, moveControl, dir);
                return PopupInfo.Id;
            }
        }

        return 0;
    }

    public void SetParent()
    {
        if (m_ParentTransform == null)
        {
            GameObject target = GameObject.Find("UISpeek");
            m_ParentTransform = target.GetComponent<Transform>();
        }
    }
    SpeekInfo GetInfo( int id)
    {
        if (m_lSpeekInfos == null)
        {
            m_lSpeekInfos = new Dictionary<int, SpeekInfo>();
        }

        if (m_lSpeekInfos.ContainsKey(id))
        {
            SpeekInfo o = m_lSpeekInfos[id];
            if (o != null && o.Visible)
            {
                return o;
            }
        }

        // Dictionary enumeration order decides which hidden bubble is picked.
        var tmpenumer = m_lSpeekInfos.GetEnumerator();
        while (tmpenumer.MoveNext())
        {
            if (tmpenumer.Current.Value != null)
            {
                if (!tmpenumer.Current.Value.Visible)
                {
                    return tmpenumer.Current.Value;
                }
            }
        }


        SpeekInfo pInfo = CreateInfo();
        if (pInfo != null)
        {
            // Entries are only added this way and only removed all at once by Clear, so IDs stay 1
            // to Count and Count + 1 is always free.
            pInfo.Id = m_lSpeekInfos.Count + 1;
            m_lSpeekInfos.Add(pInfo.Id, pInfo);
        }

        return pInfo;
    }

    public void InitSpeakInfo(int count)
    {
        if (count > 0)
        {
            if (m_lSpeekInfos == null)
            {
                m_lSpeekInfos = new Dictionary<int, SpeekInfo>();
            }

            for (int i = 0; i < count; i++)
            {

                SpeekInfo pInfo = CreateInfo();
                if (pInfo != null)
                {
                    pInfo.Id = m_lSpeekInfos.Count + 1;
                    pInfo.Visible = false;
                    m_lSpeekInfos.Add(pInfo.Id, pInfo);
                }

            }

        }
    }
    public SpeekInfo CreateInfo()
    {
        if (Prefab != null)
        {
            Transform prefabTrans = Prefab.transform;
            GameObject target = GameObject.Instantiate(Prefab, prefabTrans.position, prefabTrans.rotation) as GameObject;

            if (m_ParentTransform == null)
            {
                SetParent();
            }

            if (m_ParentTransform != null)
            {
                // Setting parent keeps the world position from Instantiate; scale and rotation are
                // then copied from this panel's local values.
                target.transform.parent = m_ParentTransform;

                Vector3 scale = transform.localScale;
                Quaternion rotate = transform.localRotation;

                target.transform.localScale = scale;
                target.transform.localRotation = rotate;
            }

            // Returns null if the prefab has no SpeekInfo, though the instance stays in the scene.
            return target.GetComponent<SpeekInfo>();
        }

        return null;
    }

    public void UnVisible(int id)
    {
        if (id > 0)
        {
            // GetInfo returns the entry for id only while it is visible; otherwise another hidden
            // bubble, or a newly created one, is the one hidden here.
            SpeekInfo pInfo = GetInfo(id);

            if (pInfo != null)
            {
                pInfo.Visible = false;
            }
        }
    }

    public void DestoryAll()
    {
        if (m_lSpeekInfos != null)
        {

            foreach (SpeekInfo info in m_lSpeekInfos.Values)
            {
                if (info != null)
                {
                    GameObject.Destroy(info.gameObject);
                }
            }

            m_lSpeekInfos.Clear();
        }

        // After this the panel object is destroyed and CreateInfo has no prefab.
        this.Prefab = null;
        GameObject.Destroy(gameObject);
    }
}
