/*
 * When FinishEffect is invoked, plays the gem-combine effect on the target object if one is set.
 * It then destroys its own GameObject after TimeWaitBeforDestory seconds, 0.4 by default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MasterEffectControl : MonoBehaviour
{
    public GameObject m_GameObjectToPlayEffect;
    public float TimeWaitBeforDestory =0.4f;
    public Vector2 m_EffectScale = Vector2.one;

    void FinishEffect()
    {
        if (m_GameObjectToPlayEffect != null)
        {
            GameObjectOperator.PlayGemCombineEffect(m_GameObjectToPlayEffect, m_EffectScale);
        }
        StartCoroutine(DestoryGameObject());
    }

    IEnumerator DestoryGameObject()
    {
        yield return new WaitForSeconds(TimeWaitBeforDestory);
        GameObject.Destroy(gameObject);
    }
}
