/*
 * On click, loads the configured level either asynchronously or directly, and passes the target
 * client state along.
 */
using UnityEngine;

public class OpenLevel : MonoBehaviour
{
    public bool async;
	public string levelName;
	public EClientState state;

    public ScreenEffect m_ScreenEffect = null;
    public ScreenEffectAsset m_ScreenEffectAsset = null;

	void OnClick()
	{
        // When both the effect and the asset are set, loading waits until the screen effect fires
        // its trigger. An empty level name loads nothing.
        if (m_ScreenEffect != null && m_ScreenEffectAsset != null)
        {
            m_ScreenEffect.m_Asset = m_ScreenEffectAsset;
            m_ScreenEffect.Apply(new ScreenEffectTrigger(LoadLevel));
        }
        else
        {
            LoadLevel();
        }
	}

    void LoadLevel()
    {
        if (!string.IsNullOrEmpty(levelName))
        {
            if (async)
                Singleton<Client>.Instance.AsyncLoadLevel(levelName, state);
            else
                Singleton<Client>.Instance.LoadLevel(levelName, state);
            Resources.UnloadUnusedAssets();
        }
    }
}
