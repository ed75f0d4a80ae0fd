using UnityEngine;
using EasyMotion2D;

/// <summary>
/// The "Fight" banner at the start of a battle: it plays its clip once, then calls back (the scene
/// starts) and removes itself. With no clip to play it calls back at once.
/// </summary>
public class FightUI : MonoBehaviour
{
    public delegate void OnFightShown();

    public static string m_effectName = "Effects/UI/fx_ui_fight";

    private OnFightShown mOnShown;
    private float mTime = 0f;
    private float mCurrentTime = 0f;
    private bool mPlaying = false;

    public void Play(OnFightShown onShown)
    {
        mOnShown = onShown;
        SpriteAnimation sa = GetComponent<SpriteAnimation>();
        SpriteAnimationClip action = null;
        if (sa != null)
        {
            action = Singleton<Client>.Instance.BundleManager.LoadBundleResource(BundleManager.GetDownLoadAssetPath(m_effectName), string.Empty, true, typeof(Object)) as SpriteAnimationClip;
        }
        if (action == null || action.length <= 0f)
        {
            Finish();
            return;
        }
        sa.AddClip(action);
        sa.StopAll();
        mTime = action.length;
        mCurrentTime = 0f;
        mPlaying = true;
        sa.Play(action.name);
    }

    void LateUpdate()
    {
        if (!mPlaying)
        {
            return;
        }
        mCurrentTime += Time.smoothDeltaTime;
        if (mCurrentTime >= mTime)
        {
            mPlaying = false;
            Finish();
        }
    }

    private void Finish()
    {
        if (mOnShown != null)
        {
            mOnShown();
        }
        GameObject.Destroy(gameObject);
    }
}
