/*
 * While enabled, repeatedly shows the particle object for one start lifetime, then hides it for
 * waitTime seconds. Disabling stops the loop.
 */
using UnityEngine;
using System.Collections;

public class WaitAfterFinish : MonoBehaviour {
    public ParticleSystem target;
    public float waitTime;

    void OnEnable()
    {
        // The coroutine is started by name so that StopCoroutine with the same name can stop it.
        StartCoroutine("WaitToPlay");
    }

    void OnDisable()
    {
        StopCoroutine("WaitToPlay");
    }

    IEnumerator WaitToPlay()
    {
        while (true)
        {
            target.gameObject.SetActive(true);
            yield return new WaitForSeconds(target.startLifetime);
            target.gameObject.SetActive(false);
            yield return new WaitForSeconds(waitTime);
        }
    }
}
