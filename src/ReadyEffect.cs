/*
 * Plays a ready animation clip loaded from a bundle on this object's SpriteAnimation. Once the
 * clip's length has elapsed, it sends the named message to a receiver object and destroys itself.
 */
using UnityEngine;
using EasyMotion2D;

public class ReadyEffect : MonoBehaviour
{
    public static string m_effectName = "Effects/UI/fx_ui_ready";

    public GameObject receiver;
    public string function;

    private float fTime = 0f;
    private float fCurrentTime = 0f;

    private bool playing = false;

    public void Play(string handler)
    {
        SpriteAnimation sa = this.GetComponent<SpriteAnimation>();
        // Without a SpriteAnimation or a loaded clip, Play returns early and LateUpdate stays
        // idle.
        if (sa == null)
        {
            return;
        }

        SpriteAnimationClip action = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(ReadyEffect.m_effectName), string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        if (null == action)
        {
            return;
        }
        sa.AddClip(action);
        sa.StopAll();
        fTime = action.length;
        playing = true;
        fCurrentTime = 0f;
        function = handler;

        sa.Play(action.name);

    }

    void LateUpdate()
    {
        if (!playing)
        {
            return;
        }

        fCurrentTime += Time.smoothDeltaTime;
        // A clip of length zero never triggers the message or the destroy.
        if (fTime > 0 && fCurrentTime >= fTime)
        {

            if (receiver != null && function != null)
            {
                receiver.SendMessage(function);
            }

            GameObject.Destroy(this.gameObject);
            // Destroy takes effect at frame end, so clearing this flag stops a second message.
            playing = false;
        }
    }


}
