/*
 * End dialog of the intro scene: on enable it plays a configured audio clip and clears the combo
 * effect. OnBackgroundOpacity shows the closing text and turns on the collider. A click during a
 * running typewriter effect finishes the text. The next click resets skills, marks the scene
 * passed, accepts the default quest and enters the default scene.
 */
using UnityEngine;

public class UINewbieSceneEndDialog : MonoBehaviour
{
    public UILabel TextLabel;
    public UnityEngine.GameObject HintTextGo;
    
    private AudioSource mSource = null;
    void OnBackgroundOpacity()
    {
        TextLabel.text = CDataMgr.GetText(EClientText.E_CT_40001);
        TextLabel.gameObject.SetActive(true);
        // Turning on the collider here is what lets background clicks reach OnClickBackground.
        collider.enabled = true;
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
            // Removing the typewriter and setting the full text completes the reveal at once; with
            // the component gone, the next click takes the else branch.
            UnityEngine.Object.Destroy(old);
            TextLabel.text = CDataMgr.GetText(EClientText.E_CT_40001);
            OnTextShowDone();
        }
        else
        {
            // Disabled first so that further clicks cannot send the enter-scene sequence a second
            // time.
            collider.enabled = false;
            Client.RoleSkills.ClearSkillAll();
            CClientSendMessage.SendLoadSkillData();
            SceneControl.mSelf.SendShowScenePassed();
            Client.QuestMgr.OnQuestAccepted(CPlayerConfig.DefaultQuest);

            Client.CurrentScene.ID = CPlayerConfig.DefaultScene;
            Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
            CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
        }
    }
    
    private void OnEnable()
    {
        PlaySound();
        
        SceneControl.mSelf.DestroyComboEffect();
    }
    
    private void PlaySound()
    {
        string Source = CDataMgr.GameConfig.GetData<string>(TABLE.GAMECONFIG, WDB_GameConfig.Param2);
        if (string.IsNullOrEmpty(Source))
            return;
        Source = "Assets/Resources/" + Source;

        if (mSource == null)
            mSource = gameObject.AddComponent<AudioSource>();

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

    void OnDestroy()
    {
        if (mSource != null)
        {
            mSource.Stop();
            mSource = null;
        }
    }
}
