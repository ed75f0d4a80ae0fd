/*
 * Shows queued GM mail one message at a time. Enabling the panel shows the next message, and
 * OnDestroySelf shows the following one or destroys the panel once the queue is empty.
 */
using UnityEngine;

public class GMMailCtrl : MonoBehaviour 
{
    public UILabel mailContent;

    void OnEnable()
    {
        if (Client.GmMailMsgQueue.Count > 0 )
        {
            mailContent.text = Client.GmMailMsgQueue.Dequeue();
        }
    }
    void OnDestroySelf()
    {
        if (Client.GmMailMsgQueue.Count == 0)
        {
            DestroyObject(gameObject);
        }
        else
        {
            mailContent.text = Client.GmMailMsgQueue.Dequeue();
        }
    }
}
