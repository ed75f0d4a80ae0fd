/*
 * On start, fades the UI in if a UIFade exists and plays the clip; TweenColorEnd destroys the
 * object.
 */
using UnityEngine;

public class GemMergeUIAnim : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1f;

    // Use this for initialization
    void Start()
    {
        UIFade fade = GetComponent<UIFade>(); 
        if (fade != null)
        { 
            fade.ShowUI(); 
        }

        NGUITools.PlaySound(audioClip, Helper.GetMusicEffectVal());
    }

    void TweenColorEnd()
    {
        Destroy(gameObject);
    }
}
