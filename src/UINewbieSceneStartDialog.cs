/*
 * Opening dialog of the intro scene: Awake sets the intro text and OnEnable plays the configured
 * audio. The first background click finishes a running typewriter effect. The next click hides the
 * text and enables the background color tween, and OnBackgroundOpacity then destroys the dialog
 * and starts the scene's read effect.
 */
using UnityEngine;

public class UINewbieSceneStartDialog : MonoBehaviour
{
    public UILabel TextLabel;
    public UnityEngine.GameObject HintTextGo;
    public TweenColor BackgroundTweenColor;
    
    AudioSource mSource = null;
    void Awake()
    {
        TextLabel.text = CDataMgr.GetText(EClientText.E_CT_30106);
    }

    void OnEnable()
    {
        PlaySound();
    }
    void OnDestroy()
    {
        if (mSource != null)
        {
            mSource.Stop();
            mSource = null;
        }
    }

    void OnBackgroundOpacity()
    {
        // Unity defers Destroy to the end of the frame, so PlayReadEffect still runs after this
        // call.
        UnityEngine.Object.Destroy(gameObject);
        SceneControl.mSelf.PlayReadEffect();
    }

    void OnTextShowDone()
    {
        HintTextGo.SetActive(true);
    }

    void OnClickBackground()
    {
        TypewriterEffect old = TextLabel.GetComponent<TypewriterEffect>();
        if (old != null)
        {
            UnityEngine.Object.Destroy(old);
            TextLabel.text = CDataMgr.GetText(EClientText.E_CT_30106);
            OnTextShowDone();
        }
        else
        {
            collider.enabled = false;
            TextLabel.gameObject.SetActive(false);
            HintTextGo.gameObject.SetActive(false);
            // Enabling the tween starts the background fade; the dialog is removed only when
            // OnBackgroundOpacity is called.
            BackgroundTweenColor.enabled = true;
        }
    }

    void PlaySound()
    {
        string Source = CDataMgr.GameConfig.GetData<string>(TABLE.GAMECONFIG, WDB_GameConfig.Param2);
        if (string.IsNullOrEmpty(Source))
            return;
        Source = "Assets/Resources/" + Source;

        if (mSource == null)
            mSource = gameObject.AddComponent<AudioSource>();

        // The callback runs when the download finishes; a result that is not an AudioClip is
        // ignored and nothing plays.
        Singleton<Client>.Instance.BundleManager.DownLoadMp3(Source, (UnityEngine.Object obj, object userdata) =>
        {
            AudioClip clip = obj as AudioClip;
            if (clip != null)
            {
                mSource.clip = clip;
                mSource.volume = Helper.GetMusicEffectVal();
                mSource.Play();
            }
        });
    }
}
