/*
 * Destroys its GameObject after waitTime seconds, or for particle effects after the system's
 * duration plus start lifetime. Disabling the object destroys it at once, unless it is a particle
 * effect, which deactivates its children instead.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
    public bool isParticle = false;
    /// <summary>
    /// Zero or negative, the default, means a non-particle object gets no timed destroy.
    /// </summary>
    public float waitTime = -1;

    void Start()
    {
        if (isParticle)
        {
            WaitToDestroyThis(this.particleSystem.duration + this.particleSystem.startLifetime);
        }
        else if (waitTime > 0)
        {
            WaitToDestroyThis(waitTime);
        }
    }

    public void WaitToDestroyThis(float second)
    {
        StartCoroutine("WaitToDestroy", second);
    }

    IEnumerator WaitToDestroy(float second)
    {
        yield return new WaitForSeconds(second);
        Destroy(this.gameObject);
    }

    void OnDisable()
    {
        if (!isParticle) Destroy(this.gameObject);
        else
        {
            for (int i = 0; i < transform.childCount; ++i )
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        StopCoroutine("WaitToDestroy");
    }
}
