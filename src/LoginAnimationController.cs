/*
 * Plays a sprite-animation effect from a clip that is fetched through the asset bundle system on
 * first use. PlayEffect replays the cached clip when both clip and animation component are already
 * known. Otherwise it starts a bundle download, and InitCallback later loads the clip and starts
 * playback. The isPlaying flag blocks replays until StopEffect clears it.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections.Generic;

public class LoginAnimationController : MonoBehaviour
{
    bool isPlaying;
    SpriteAnimation anim;
    SpriteAnimationClip clip;
    public string clipName = "Animations/Scene/Effect/denglusuidao";
    public void PlayEffect()
    {
        // A running effect is not restarted; StopEffect must be called first.
        if (isPlaying)
        {
            return;
        }
        if (clip != null && anim != null)
        {
            anim.AddClip(clip);
            anim.Play(clip.name);
            anim.CalculateData();
            anim.Update();
            isPlaying = true;
        }
        else
        {
            string path = BundleManager.GetDownLoadAssetPath(clipName);


            List<string> _paths = new List<string>();
            _paths.Add(path);

            // The path list is passed both as the download list and as the callback's userData, so
            // InitCallback can read the bundle name back from it.
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(_paths, InitCallback, _paths);
        }
    }

    void InitCallback(object userData)
    {
        // The Unity equality check catches a component destroyed while the download was pending.
        if (this == null || this.gameObject == null ||  userData == null)
            return;

        List<string> _paths =  userData as List<string>;

        string bundleName =_paths[0];
        clip = Singleton<Client>.Instance.BundleManager.LoadBundleResource(bundleName, string.Empty, true, typeof(UnityEngine.Object)) as SpriteAnimationClip;

        //清理动画和剪辑
        anim = this.GetComponent<SpriteAnimation>();
        if (clip != null && anim != null)
        {
            // Stopping and clearing first leaves the new clip as the only one on the component
            // before it plays.
            anim.StopAll();
            anim.Clear();
            anim.AddClip(clip);
            anim.Play(clip.name);
            anim.CalculateData();
            anim.Update();
            isPlaying = true;
        }
    }
    public void StopEffect()
    {
        if (anim != null)
        {
            anim.StopAll();
            anim.Clear();
            // Resetting the flag lets the next PlayEffect replay the cached clip without
            // downloading again.
            isPlaying = false;
        }
    }
}
