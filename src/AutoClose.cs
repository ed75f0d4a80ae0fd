/*
 * Hides or destroys its GameObject a set time after EnableClose starts the Closing coroutine.
 * Start arms it from the Inspector fields when CanAutoClose is set, and DisableClose cancels a
 * pending close.
 */
using UnityEngine;
using System.Collections;

public class AutoClose : MonoBehaviour
{
    public bool CanAutoClose = false;
    public bool AutoDestroy = false;
    public float CloseTime = 1f;
    private bool mClosing = false;
    private bool mDestroy;

    public void EnableClose(float time, bool destroy = false)
    {
        // A second call while a close is pending is ignored, so its time and destroy flag are
        // dropped.
        if (!mClosing)
        {
            StartCoroutine("Closing", time);
            mClosing = true;
            mDestroy = destroy;
        }
    }

    public void DisableClose()
    {
        if (mClosing)
        {
            StopCoroutine("Closing");
            mClosing = false;
        }
    }

    IEnumerator Closing(float time)
    {
        yield return new WaitForSeconds(time);
        mClosing = false;
        if (mDestroy)
        {
            Destroy(this.gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        if (CanAutoClose)
        {
            EnableClose(CloseTime, AutoDestroy);
        }
    }

    void OnDestroy()
    {
        DisableClose();
    }
}
