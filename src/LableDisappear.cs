/*
 * Removes the object it is attached to. The first check runs maintainTime seconds after Awake,
 * then one runs every 0.1 s while a counter that also starts at maintainTime drains. With the
 * default of 1, the object disappears about two seconds after creation.
 */
using UnityEngine;

public class LableDisappear : MonoBehaviour {
    public float maintainTime = 1;
    float m_countTime = 0;
    UILabel m_lable;

    void Awake()
    {
        m_countTime = maintainTime;
        m_lable = this.gameObject.GetComponent<UILabel>();
        InvokeRepeating("UpDateLableState",maintainTime,0.1f);
    }

    void UpDateLableState()
    {
        m_countTime -= 0.1f;
        if (m_countTime <= 0)
        {
            m_countTime = maintainTime;
            CancelInvoke();
            DestroyImmediate(this.gameObject);
        }
    }
}
