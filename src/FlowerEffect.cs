/*
 * Plays the flower particle effect, one at a time, and removes it after a whole number of seconds.
 * PlayEffect loads the prefab, attaches it under the given parent and starts its particle systems.
 * If the prefab carries this component, PlayEffect also sets a shared client flag that blocks
 * further calls and starts a coroutine that polls once a second. When the count reaches the
 * truncated duration, the particles stop and the object is deactivated, which runs OnDisable to
 * clear the flag and destroy the object.
 */
using UnityEngine;
using System.Collections;

public class FlowerEffect : MonoBehaviour {

    private int mTotalTime = 0;

    void OnDisable()
    {
        Singleton<Client>.Instance.bPlayFlowerEffect = false;

        CancelInvoke();
        GameObject.Destroy(gameObject);
    }

    private void StartCheckEnd()
    {
        StartCoroutine(CheckEnd());
    }

    private IEnumerator CheckEnd()
    {
        int timeCount = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            timeCount ++;
            if (timeCount >= mTotalTime)
            {
                ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < pss.Length; i++)
                {
                    pss[i].Stop();
                }

                gameObject.SetActive(false);
                break;
            }
        }
    }

    public static void PlayEffect(GameObject parent, float time)
    {
        if (Singleton<Client>.Instance.bPlayFlowerEffect)
        {
            return;
        }

        GameObject pre = (GameObject)Resources.Load("LiziEffects/Lizi/flower", typeof(GameObject));
        if (pre != null)
        {
            GameObject effect = NGUITools.AddChild(parent, pre);
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = new Vector3(-230, 20, 0);
            
            ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i].time = time;
                pss[i].Play();
            }

            FlowerEffect _effect = effect.GetComponent<FlowerEffect>();
            if (_effect != null)
            {
                // The cast truncates, so 2.7 seconds gives 2 and the coroutine ends after two
                // ticks.
                _effect.mTotalTime = (int)time;
                Singleton<Client>.Instance.bPlayFlowerEffect = true;
                _effect.StartCheckEnd();
            }
        }
    }

}
