/*
 * Runs a dialog sequence read from one row of the CDataMgr.Dialog table. DisplayDialog splits the
 * "Dialog" text into entries of the form speaker id, '}', text, pauses the scene and shows the
 * first entry; each click then moves through m_sDialog until ShowNextOrCloseDialog destroys the
 * panel and calls SceneControl.mSelf.DialogEnd. The speaker id in m_iCurrId chooses the panel:
 * below zero uses AsideInfo with a typewriter effect driven by Update, zero uses LeftInfo with the
 * player's name and image, and above zero uses RightInfo with an NPC loaded through GetMNpc. Voice
 * clips from the "ConversationalSpeech" column are matched to entries by a one-based index and
 * played through an AudioSource that is added on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPanel : MonoBehaviour
{
    public UIDialogInfo LeftInfo;
    public UIDialogInfo RightInfo;
    public UIDialogInfo AsideInfo;
    /// <summary>
    /// Seconds between characters in the aside typewriter effect; Update compares this with the
    /// time since SetContent last stamped m_fBeginTime.
    /// </summary>
    public float IntervalWord = 0.05f;

    /// <summary>
    /// Entries produced by ParseString, each still carrying its "id}" prefix until Speak splits it
    /// off; m_iIndex is the entry on screen.
    /// </summary>
    private string[] m_sDialog;
    private int m_iIndex;

    private Dictionary<int, ModelNpc> m_dMNpcList;
    /// <summary>
    /// Set by SpeakStart; Update only types characters while this is true and the speaker is the
    /// aside.
    /// </summary>
    private bool m_bDispaly;
    /// <summary>
    /// Full text of the current entry after "#name#" substitution; m_sCurrDisSpeak below holds the
    /// part typed so far in aside mode.
    /// </summary>
    private string m_sCurrSpeak;
    private string m_sCurrDisSpeak;
    /// <summary>
    /// Speaker id of the current entry: negative means aside, 0 the player on the left, positive an
    /// NPC id on the right.
    /// </summary>
    private int m_iCurrId;
    private int m_iSubIndex;
    private float m_fBeginTime;
    /// <summary>
    /// Set by OnBackgroundScaleDone once a left or right entry has been filled in; until then
    /// OnClick ignores clicks for those speakers.
    /// </summary>
    private bool mPerDialogDone = false;
    private AudioSource mSource;

    /// <summary>
    /// One voice entry from the sound column; Index is the one-based dialog entry it belongs to.
    /// </summary>
    struct St_Audio
    {
        public int Index;
        public string AudioPath;
    };

    private List<St_Audio> mAudioList = new List<St_Audio>();

    /// <summary>
    /// Only positive ids are looked up, and a missing row, missing "Dialog" column or empty text
    /// leaves the panel untouched. The same column variable is reused for the sound lookup, which
    /// is only tried after the dialog column was found.
    /// </summary>
    public void DisplayDialog(int id)
    {
        Debug.Log("DisplayDialog");
        if (id > 0 && CDataMgr.Dialog != null)
        {
            m_sDialog = null;
            int column = 0;
            var dialog = string.Empty;
            string sound = string.Empty;
            if (CDataMgr.Dialog != null && CDataMgr.Dialog.GetFieldByName("Dialog", out column))
            {
                var line = CDataMgr.Dialog.GetData(id);
                if (line != null)
                {
                    dialog = line.GetData<string>(column);
                    if (CDataMgr.Dialog.GetFieldByName("ConversationalSpeech", out column))
                    {
                        sound = line.GetData<string>(column);
                    }
                }
            }

            if (!string.IsNullOrEmpty(dialog))
            {
                ParseString(dialog);
                ParseSound(sound);
                // m_sDialog was reset to null above, so text that ParseString rejects (shorter
                // than two characters) does not replay an earlier dialog.
                if (m_sDialog != null && m_sDialog.Length > 0)
                {
                    gameObject.SetActive(true);
                    // Player control is switched off here and switched back on in
                    // ShowNextOrCloseDialog after the last entry.
                    if (SceneControl.mSelf.RolePlayerControl != null)
                        SceneControl.mSelf.RolePlayerControl.SwitchPlayerOperator(false);
                    SceneControl.mSelf.Pause();
                    m_iIndex = 0;
                    gameObject.SetActive(true);
                    Speak(m_sDialog[m_iIndex]);
                    PlayDialogSound(m_iIndex);
                }
            }
        }
    }

    void Update()
    {
        // Only aside entries (negative id) are typed out; left and right entries are filled in at
        // once by OnBackgroundScaleDone.
        if (m_iCurrId >= 0)
            return;

        if (m_bDispaly)
        {
            // SetContent resets m_fBeginTime, so one character is added per IntervalWord seconds;
            // at 0.05 a 40-character line takes about two seconds.
            if (Time.time - m_fBeginTime >= IntervalWord)
            {

                if (m_iSubIndex < m_sCurrSpeak.Length)
                    m_sCurrDisSpeak += m_sCurrSpeak.Substring(m_iSubIndex++, 1);
                SetContent(m_sCurrDisSpeak);
                Debug.Log("m_sCurrDisSpeak = " + m_sCurrDisSpeak);
                // After the last character, typing stops and the scene is told the entry has
                // finished; the next click then advances.
                if (m_iSubIndex >= m_sCurrSpeak.Length)
                {
                    m_bDispaly = false;
                    Debug.Log("m_iSubIndex = " + m_iSubIndex);
                    SceneControl.mSelf.DoWhenDialogEnd();
                }
            }
        }
    }

    void OnClick()
    {
        // In aside mode, a click while typing completes the text at once; a click after it is
        // complete moves to the next entry.
        if (m_iCurrId < 0)
        {
            if (m_sCurrDisSpeak != null && m_sCurrDisSpeak.Length < m_sCurrSpeak.Length)
            {
                m_sCurrDisSpeak = m_sCurrSpeak;
                SetContent(m_sCurrSpeak);
                m_bDispaly = false;
                SceneControl.mSelf.DoWhenDialogEnd();
            }
            else
            {
                ShowNextOrCloseDialog();
            }
        }
        else
        {
            // The flag is cleared before advancing, so repeated clicks cannot skip the next left
            // or right entry before it has been filled in.
            if (mPerDialogDone)
            {
                mPerDialogDone = false;
                ShowNextOrCloseDialog();
            }
        }
    }

    /// <summary>
    /// Writes the full text and name of the current left or right entry and unlocks clicks for it.
    /// </summary>
    void OnBackgroundScaleDone()
    {
        SetContent(m_sCurrSpeak);
        SetName();
        mPerDialogDone = true;
    }

    /// <summary>
    /// StopSound runs first so the previous entry's clip does not overlap the next one. When no
    /// entries remain, the panel is destroyed and control returns to the player and SceneControl.
    /// </summary>
    void ShowNextOrCloseDialog()
    {
        StopSound();
        if (m_sDialog != null && m_iIndex + 1 < m_sDialog.Length)
        {
            ++m_iIndex;
            Speak(m_sDialog[m_iIndex]);
            PlayDialogSound(m_iIndex);
        }
        else
        {
            Destroy(gameObject);
            if (SceneControl.mSelf.RolePlayerControl != null)
                SceneControl.mSelf.RolePlayerControl.SwitchPlayerOperator(true);
            SceneControl.mSelf.DialogEnd();
        }
    }

    /// <summary>
    /// A trailing newline or NUL is trimmed, then the entry is split on '}': "0}:Hello" gives id 0
    /// and text "Hello" once a leading ASCII or full-width colon is dropped. Entries without '}'
    /// change nothing, a non-numeric id makes Convert.ToInt32 throw, and text after a second '}' is
    /// dropped.
    /// </summary>
    void Speak(string speak)
    {
        if (!string.IsNullOrEmpty(speak))
        {
            if (speak.EndsWith("\n") || speak.EndsWith("\0"))
            {
                speak = speak.Substring(0, speak.Length - 1);
            }

            string[] dArr = speak.Split('}');
            if (dArr != null && dArr.Length >= 2)
            {
                m_iCurrId = Convert.ToInt32(dArr[0]);

                m_sCurrSpeak = dArr[1];
                if (m_sCurrSpeak.StartsWith(":") || m_sCurrSpeak.StartsWith("："))
                {
                    m_sCurrSpeak = m_sCurrSpeak.Substring(1, m_sCurrSpeak.Length - 1);
                }
                SpeakStart(m_iCurrId, m_sCurrSpeak);
            }
        }
    }

    /// <summary>
    /// Routes text to the current speaker's panel; a negative id falls through to RightInfo when
    /// AsideInfo is missing. Stamping m_fBeginTime restarts the typing interval used by Update.
    /// </summary>
    void SetContent(string content)
    {
        if (m_iCurrId < 0 && AsideInfo != null)
        {
            AsideInfo.SetContent(content);
        }
        else if (m_iCurrId == 0)
        {
            LeftInfo.SetContent(content);
        }
        else
        {
            RightInfo.SetContent(content);
        }
        m_fBeginTime = Time.time;
    }

    /// <summary>
    /// For ids other than 0 the name comes from GetMNpc, which returns null for negative ids, so an
    /// aside sets no name.
    /// </summary>
    void SetName()
    {
        if (m_iCurrId == 0)
        {
            LeftInfo.SetName(Client.ClientRole.name);
        }
        else
        {
            var m = GetMNpc(m_iCurrId);
            if (m != null)
            {
                RightInfo.SetName(m.Name);
            }
        }
    }

    /// <summary>
    /// Replaces "#name#" with the player's role name, hides the two panels not used by this
    /// speaker, shows the speaker's panel and sets m_bDispaly.
    /// </summary>
    void SpeakStart(int id, string speak)
    {
        if (string.IsNullOrEmpty(speak))
        {
            return;
        }
        m_sCurrSpeak = speak.Replace("#name#", Client.ClientRole.name);

        if (id < 0)
        {
            // Typing starts with the first character already shown, leaving m_iSubIndex at 1 for
            // Update to continue from.
            m_iSubIndex = 0;
            m_sCurrDisSpeak = m_sCurrSpeak.Substring(m_iSubIndex++, 1);
           
            if (LeftInfo != null)
                LeftInfo.Visible = false;
            if (RightInfo != null)
                RightInfo.Visible = false;
            if (AsideInfo != null)
            {
                AsideInfo.Visible = true;
                SetContent(m_sCurrDisSpeak);
            }
        }
        else if (id == 0)
        {
            if (AsideInfo != null)
                AsideInfo.Visible = false;
            if (RightInfo != null)
                RightInfo.Visible = false;
            // The left panel is set up only when the player's model exists; its head image is
            // hidden when the model has no image path. Name and content are cleared so
            // OnBackgroundScaleDone can fill them later.
            if (LeftInfo != null&&SceneControl.mSelf.RoleModelGo!=null)
            {
                LeftInfo.Visible = true;
                LeftInfo.SetHeadImg(SceneControl.mSelf.RoleModelGo.CMove.Data.Image);
                if (string.IsNullOrEmpty(SceneControl.mSelf.RoleModelGo.CMove.Data.Image))
                {
                    LeftInfo.HeadImg.gameObject.SetActive(false);
                }
                else
                {
                    LeftInfo.HeadImg.gameObject.SetActive(true);
                }
                LeftInfo.SetName(string.Empty);
                LeftInfo.SetContent(string.Empty);
                LeftInfo.ResetTweener();
            }
        }
        else
        {
            if (AsideInfo != null)
                AsideInfo.Visible = false;
            if (LeftInfo != null)
                LeftInfo.Visible = false;
            if (RightInfo != null)
            {
                RightInfo.Visible = true;
                // The NPC's Image_2 becomes the head image; if the NPC cannot be loaded, the panel
                // is shown but keeps its previous contents.
                var m = GetMNpc(id);
                if (m != null)
                {
                    RightInfo.SetHeadImg(m.Image_2);
                    if (string.IsNullOrEmpty(m.Image_2))
                    {
                        RightInfo.HeadImg.gameObject.SetActive(false);
                    }
                    else
                    {
                        RightInfo.HeadImg.gameObject.SetActive(true);
                    }
                    RightInfo.SetName(string.Empty);
                    RightInfo.SetContent(string.Empty);
                    RightInfo.ResetTweener();
                }
            }
        }
        m_bDispaly = true;
    }

    /// <summary>
    /// Removes every "#Paragraph" marker and a leading '{', then splits on '{': "{0}:Hi{12}:Yes"
    /// gives "0}:Hi" and "12}:Yes". Values shorter than two characters leave m_sDialog unchanged.
    /// </summary>
    void ParseString(string value)
    {
        if (value != null && value.Length > 1)
        {
            value = value.Replace("#Paragraph", string.Empty);

            if (value.StartsWith("{"))
            {
                value = value.Substring(1, value.Length - 1);
            }

            m_sDialog = value.Split('{');
        }
    }

    /// <summary>
    /// Parses "index,path" pairs separated by ';'. For example, "1,a;3,b" stores clips for the
    /// first and third entries. Pairs without a comma are skipped, and a non-numeric index makes
    /// int.Parse throw. The list is cleared first so an earlier dialog's clips are not reused.
    /// </summary>
    void ParseSound(string sound)
    {
        mAudioList.Clear();
        if (!string.IsNullOrEmpty(sound))
        {
            string[] sArr = sound.Split(';');
            if (sArr != null && sArr.Length > 0)
            {
                for (int i = 0; i < sArr.Length; i++)
                {
                    string[] sdArr = sArr[i].Split(',');
                    if (sdArr != null && sdArr.Length > 1)
                    {
                        St_Audio audio = new St_Audio();
                        audio.Index = int.Parse(sdArr[0]);
                        audio.AudioPath = sdArr[1];
                        mAudioList.Add(audio);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Caches a ModelNpc per id so a repeated speaker is built once; only positive ids are loaded
    /// from CDataMgr.NPC, and others return null.
    /// </summary>
    ModelNpc GetMNpc(int id)
    {
        if (m_dMNpcList != null && m_dMNpcList.ContainsKey(id))
        {
            return m_dMNpcList[id];
        }
        if (id > 0 && CDataMgr.NPC != null)
        {
            if (m_dMNpcList == null)
            {
                m_dMNpcList = new Dictionary<int, ModelNpc>();
            }
            var npc = CDataMgr.NPC.GetData(id);
            if (npc != null)
            {
                var m = new ModelNpc();
                m.LoadConfig(CDataMgr.NPC, npc);
                m_dMNpcList.Add(id, m);
                return m;
            }
        }
        return null;
    }

    //PlaySound
    private void PlayDialogSound(int index)
    {
        // Indices are one-based, so m_iIndex 0 plays the clip listed with index 1; the first match
        // wins, and an entry with no clip plays nothing.
        var audio = string.Empty;
        if (mAudioList.Count > 0)
        {
            for (int i = 0; i < mAudioList.Count; i++)
            {
                if (mAudioList[i].Index == index + 1)
                {
                    audio = mAudioList[i].AudioPath;
                    break;
                }
            }
        }

        if (string.IsNullOrEmpty(audio))
            return;

        audio = "Assets/Resources/" + audio;
        // The source is added on first use and reused for later entries and by StopSound.
        if (mSource == null)
            mSource = gameObject.AddComponent<AudioSource>();

        Singleton<Client>.Instance.BundleManager.DownLoadMp3(audio, (UnityEngine.Object obj, object userdata) =>
        {
            //特殊情况，这个过程中UI被销毁，这样源也不存在了
            if ((this == null) || (gameObject == null))
                return;
            AudioClip audioClip = obj as AudioClip;
            if (audioClip != null&&mSource != null)
            {
                // Volume is read from Helper each time a clip arrives; PlayOneShot does not assign
                // mSource.clip.
                mSource.volume = Helper.GetMusicEffectVal();
                mSource.PlayOneShot(audioClip);
            }
        }, null, null);
    }

    /// <summary>
    /// Does nothing until a source has been added by PlayDialogSound.
    /// </summary>
    void StopSound()
    {
        if (mSource != null)
        {
            mSource.Stop();
            mSource.clip = null;
        }
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so LeftInfo.HeadImg is still reachable after
    /// its GameObject is queued. Head image textures are cleared, caches and lists are dropped, and
    /// the panel's own GameObject is destroyed last.
    /// </summary>
    public void DestroyAll()
    {
        if (LeftInfo != null)
        {
            Destroy(LeftInfo.gameObject);
            if (LeftInfo.HeadImg.material.mainTexture != null)
            {
                LeftInfo.HeadImg.material.mainTexture = null;
            }
            LeftInfo = null;
        }
        if (RightInfo != null)
        {
            if (RightInfo.HeadImg.material.mainTexture != null)
            {
                RightInfo.HeadImg.material.mainTexture = null;
            }
            Destroy(RightInfo.gameObject);
            RightInfo = null;
        }
        if (AsideInfo != null)
        {
            Destroy(AsideInfo.gameObject);
            AsideInfo = null;
        }
        if (m_sDialog != null)
        {
            m_sDialog = null;
        }
        if (m_dMNpcList != null)
        {
            m_dMNpcList.Clear();
            m_dMNpcList = null;
        }
        if (mSource != null)
        {
            mSource = null;
        }
        if(mAudioList != null)
        {
            mAudioList.Clear();
            mAudioList = null;
        }
        Destroy(this.gameObject);
    }

}
