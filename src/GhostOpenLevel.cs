/*
 * Opens the ghost screen from a click. When both a screen effect and an asset are set, it plays
 * the effect and loads in the effect's callback; otherwise it loads at once. LoadLevel picks the
 * Ghost scene when the ghost bag holds any item and the Soul scene when the bag is empty.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 用来加载圣物界面地图时使用的类
///  以及灵魂界面的
/// </summary>
public class GhostOpenLevel : MonoBehaviour
{
    private static string levelName = "Ghost";
    private static EClientState state = EClientState.E_CS_Ghost;
    private static string NoGhostEnterLevel = "Soul";
    private static EClientState NoGhostEnterState = EClientState.E_CS_Soul;
    public ScreenEffect m_ScreenEffect;
    public ScreenEffectAsset m_ScreenEffectAsset;

    void OnClick()
    {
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

    public static void LoadLevel()
    {
        if (!string.IsNullOrEmpty(levelName))
        {
            if (Client.Inventory.GetGhostBag().ItemCount > 0)
            {
                Singleton<Client>.Instance.AsyncLoadLevel(levelName, state);
            }
            else
            {
                Singleton<Client>.Instance.AsyncLoadLevel(NoGhostEnterLevel, NoGhostEnterState);
            }
            // Unused assets are unloaded right after the asynchronous load is started, not after
            // it finishes.
            Resources.UnloadUnusedAssets();
        }
    }
}
