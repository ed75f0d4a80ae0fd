/*
 * Fills and drives the NPC conversation panel. OnOpen sets the name, the portrait, the sound, and
 * then the text and buttons. NPCs with a positive type act as services whose OK button opens a
 * shop or another UI. All other NPCs show either their default text or the dialog of one quest,
 * picked by priority in showQuestDialog. The OK handler then accepts or finishes that quest.
 * Client quest events re-render the panel, hide it or destroy it, and Play streams the NPC's sound
 * into an AudioSource that Update restarts while looping is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcDialog: MonoBehaviour
{
    // The name of the questor
    public UILabel npcNameLabel;
    // The content of the quest dialog
    public UILabel npcDialogLabel;
    // The icon of the npc
    public UITexture NpcTex ;
    public UILabel OkBtnTitle;
    public UILabel AcceptBtnLbl;
    public UILabel m_AwardLbl;

    // ok button sprite
    public GameObject m_OKBtn;

    public GameObject m_AcceptBtn;

    // top end bottom line
    public GameObject m_BottomLine;
    /// <summary>
    /// Added in Awake and destroyed in OnDestroy, together with its current clip.
    /// </summary>
    AudioSource mSource;
    UIParentMessageContainer container;

    private int m_CurrentNpcId;

    private int m_QuestDialogId = -1;

    private List<QuestDialogItem> m_Dialogs;

    /// <summary>
    /// Set by PlaySounds and Play. Update keeps replaying the source while this is true.
    /// </summary>
    private bool isLoop = false;

    /// <summary>
    /// The text last written to npcDialogLabel. The label is only reassigned when new content
    /// compares as different.
    /// </summary>
    string cacheDialogStr = string.Empty;

    /// <summary>
    /// Maps a portrait path to its material for as long as this component lives.
    /// </summary>
    Dictionary<string, Material> mBackgroundMap = new Dictionary<string, Material>();

    /// <summary>
    /// 自动排列动态文字控件
    /// </summary>
    private UILineFlowLayout lineFlow;

    // Current Quest
    private Quest m_CurrQuest;

    /// <summary>
    /// A positive value selects the service branch in OnOpen, InitOKBtnText, OkBtnQuestMgr and
    /// ShowDefaultDialog.
    /// </summary>
    private int m_NpcType;

    void Awake()
    {
        // Accepting or finishing a quest goes to OnDialogEnd, completion rebuilds the panel
        // through QuestChange, and the close event only hides it.
        Singleton<Client>.Instance.QuestAccepted += OnDialogEnd;
        Singleton<Client>.Instance.QuestFinished += OnDialogEnd;
        Singleton<Client>.Instance.QuestComplete += QuestChange;
        Singleton<Client>.Instance.CloseNPCDialog += OnCloseDialog;
        mSource = gameObject.AddComponent<AudioSource>();
        lineFlow = transform.GetComponent<UILineFlowLayout>();
        // Level guide tips are turned off while the dialog exists and turned back on in OnDestroy.
        Client.DoLevelGuideTips(false);
    }

    void OnEnable()
    {
        // Any UIHideParent component is removed each time the panel is enabled.
        UIHideParent hied = gameObject.GetComponent<UIHideParent>();
        if (hied != null)
            GameObject.Destroy(hied);
        if (lineFlow != null)
        {
            lineFlow.IsNeedRefresh = true;
        }
        Client.DoShowAutoPath(false);
    }

    void Update()
    {
        // Looping is done by replaying the clip that Play sets on the source.
        if (!mSource.isPlaying && isLoop)
        {
            mSource.Play();
        }
    }

    void OnDestroy()
    {
        Client.DoLevelGuideTips(true);
        Singleton<Client>.Instance.QuestAccepted -= OnDialogEnd;
        Singleton<Client>.Instance.QuestFinished -= OnDialogEnd;
        Singleton<Client>.Instance.QuestComplete -= QuestChange;
        Singleton<Client>.Instance.CloseNPCDialog -= OnCloseDialog;
        // Unloads only the clip currently held by the source.
        Resources.UnloadAsset(mSource.clip);
        GameObject.Destroy(mSource);
        mSource = null;

    }

    /// <summary>
    /// Re-runs OnOpen for the same NPC so that the text and buttons follow the new quest state.
    /// </summary>
    void QuestChange()
    {
        OnOpen(m_CurrentNpcId);
    }

    void PlaySounds(int npcID)
    {
        WDBSheetLine sheetLine = CDataMgr.NPC.GetData(npcID);
        if (sheetLine != null)
        {
            string sounds = sheetLine.GetData<string>(WDB_NpcField.Sounds);
            if (!string.IsNullOrEmpty(sounds))
            {
                // A Circle value of 2 turns looping on. This method never turns it off; Play sets
                // the final value only once the clip has loaded.
                if (sheetLine.GetData<int>(WDB_NpcField.Circle) == 2)
                {
                    isLoop = true;
                }
                Play(sounds, isLoop);
            }
        }
    }

    public void OnOpen(int npcId)
    {
        // Cleared so that a dialog list from the previous NPC never carries over.
        m_Dialogs = null;
        m_CurrentNpcId = npcId;

        npcNameLabel.text = CDataMgr.NPC.GetData<string>(npcId, WDB_NpcField.Name);
        string path = CDataMgr.NPC.GetData<string>(npcId, WDB_NpcField.Image_2);
        // Materials are cached per image path so reopening the same character does not reload its
        // portrait; a cached path reapplies its stored material.
        if (!mBackgroundMap.ContainsKey(path))
        {
            NpcTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, NpcTex, TextureMgr.TextureResizeType.ResizeBasedOnOrigin, false, ".png", null);
            mBackgroundMap.Add(path, NpcTex.material);
        }
        else
        {
            NpcTex.material = mBackgroundMap[path];
        }
        PlaySounds(npcId);

        m_NpcType = CDataMgr.NPC.GetData<int>(m_CurrentNpcId, WDB_NpcField.Type);

        // Hidden on every open and shown again only by SetOkayBtnSprite for an acceptable quest.
        m_AcceptBtn.SetActive(false);
        if (m_NpcType > 0)
        {
            NoQuest(npcId);
            InitOKBtnText();
            m_OKBtn.SetActive(true);
            m_BottomLine.SetActive(false);
        }
        else
        {
            // If this NPC holds an accepted quest, the panel shows the NPC's own dialog with no
            // buttons. The out parameter overwrites m_QuestDialogId.
            if (Client.QuestMgr.ContainsAccepted(npcId, out m_QuestDialogId))
            {
                string content = (string)CDataMgr.Dialog.GetData(CDataMgr.NPC.GetData<int>(npcId, WDB_NpcField.Dialog), "Dialog");
                if (cacheDialogStr.CompareTo(content) != 0)
                {
                    cacheDialogStr = content;
                    npcDialogLabel.text = content;
                }
                m_OKBtn.SetActive(false);
                m_BottomLine.SetActive(false);
            }
            else
            {
                // m_CurrQuest is cleared first, so when showQuestDialog finds nothing no quest is
                // shown.
                m_CurrQuest = null;
                showQuestDialog();
                if (m_CurrQuest != null)
                {
                    InitOKBtnText();
                    int Dialog;
                    // Looks up the column index of "Dialog" in the quest sheet by name, then reads
                    // this quest's dialog id from it. The parsed list remains in m_Dialogs only if
                    // GetDialogContent's switch matches none of its three states.
                    CDataMgr.Quest.GetFieldByName("Dialog", out Dialog);
                    m_QuestDialogId = CDataMgr.Quest.GetData<int>(m_CurrQuest.ID, Dialog);
                    string first = (string)CDataMgr.Dialog.GetData(m_QuestDialogId, "Dialog");
                    m_Dialogs = QuestData.ParseDialogList(first);
                    string content = GetDialogContent();
                    if (cacheDialogStr.CompareTo(content) != 0)
                    {
                        cacheDialogStr = content;
                        npcDialogLabel.text = content;
                    }
                    m_AwardLbl.gameObject.SetActive(true);
                    // The award line is a localized prefix, a space, and then the quest's award
                    // text.
                    m_AwardLbl.text = string.Format("{0} ", CDataMgr.GetText(3016)) + m_CurrQuest.AwardText;
                }
                else
                {
                    m_BottomLine.SetActive(false);
                    m_OKBtn.SetActive(false);
                    NoQuest(npcId);
                }
            }
        }
    }

    /// <summary>
    /// Shows the NPC's own sheet dialog and hides the award line.
    /// </summary>
    void NoQuest(int npcId)
    {
        m_AwardLbl.gameObject.SetActive(false);
        string content = (string)CDataMgr.Dialog.GetData(CDataMgr.NPC.GetData<int>(npcId, WDB_NpcField.Dialog), "Dialog");
        if (cacheDialogStr.CompareTo(content) != 0)
        {
            cacheDialogStr = content;
            npcDialogLabel.text = content;
        }
    }

    void ShowDefaultDialog()
    {
        // OnDialogEnd calls this method. Service NPCs get their default text; otherwise the text
        // comes from the quest chosen by the last OnOpen.
        if (m_NpcType > 0)
        {
            NoQuest(m_CurrentNpcId);
            return;
        }
        string content = GetDialogContent();
        if (cacheDialogStr.CompareTo(content) != 0)
        {
            cacheDialogStr = content;
            npcDialogLabel.text = content;
        }
    }

    string GetDialogContent()
    {
        // Chooses the dialog list that matches the quest state. The list must contain at least one
        // item, because only its first line is returned.
        switch (m_CurrQuest.State)
        {
            case QuestState.QS_Acceptable:
                m_Dialogs = m_CurrQuest.AcceptDialog;
                break;
            case QuestState.QS_Accepted:
                m_Dialogs = m_CurrQuest.NotFinishDialog;
                break;
            case QuestState.QS_Finishable:
                m_Dialogs = m_CurrQuest.FinishDialog;
                break;
        }
        return m_Dialogs[0].m_strDialog;
    }

    void InitOKBtnText()
    {
        if (m_NpcType > 0)
        {
            // Types without a case here leave OkBtnTitle with its previous text.
            switch ((NPCTypes)m_NpcType)
            {
                case NPCTypes.NT_Diamond_Man:
                    OkBtnTitle.text = CDataMgr.GetText(EClientText.E_CT_3027);
                    break;
                case NPCTypes.NT_Equip_Man:
                    OkBtnTitle.text = CDataMgr.GetText(EClientText.E_CT_3028);
                    break;
                case NPCTypes.NT_Map_Man:
                    OkBtnTitle.text = CDataMgr.GetText(EClientText.E_CT_3075);
                    break;
                case NPCTypes.NT_Skill_Man:
                    OkBtnTitle.text = CDataMgr.GetText(EClientText.E_CT_3122);
                    break;
                case NPCTypes.NT_Statuary:
                    OkBtnTitle.text = CDataMgr.GetText(EClientText.E_CT_3234);
                    break;
                case NPCTypes.NT_MercenaryClub:
                    OkBtnTitle.text = CDataMgr.GetText(12063);
                    break;
            }
        }
        else
        {
            // An acceptable quest shows the accept button, a finishable quest shows the OK button,
            // and any other state hides the OK button.
            switch (m_CurrQuest.State)
            {
                case QuestState.QS_Acceptable:
                    OkBtnTitle.text = CDataMgr.GetText(3009);
                    SetOkayBtnSprite(true);
                    break;
                case QuestState.QS_Finishable:
                    OkBtnTitle.text = CDataMgr.GetText(3008);
                    SetOkayBtnSprite(false);
                    break;
                default:
                    m_OKBtn.SetActive(false);
                    break;

            }
        }
    }

    void SetOkayBtnSprite(bool acceptable)
    {
        // Exactly one of the two buttons is left visible. The accept button reuses the label
        // already set on OkBtnTitle.
        if (acceptable)
        {
            m_AcceptBtn.SetActive(true);
            m_OKBtn.SetActive(false);
            AcceptBtnLbl.text = OkBtnTitle.text;
        }
        else
        {

            m_AcceptBtn.SetActive(false);
            m_OKBtn.SetActive(true);
        }
    }

    void OkBtnQuestMgr()
    {
        if (m_NpcType > 0)
        {
            // Service NPCs either close the panel or open the matching UI node and shop.
            switch ((NPCTypes)m_NpcType)
            {
                case NPCTypes.NT_NONE:
                    OnCloseDialog();
                    break;
                case NPCTypes.NT_Diamond_Man:
                    Client.DoUINodeShow("ShopUI",true);
                    Client.DoOpenShop(1);
                    break;
                case NPCTypes.NT_Equip_Man:
                    Client.DoUINodeShow("ShopUI", true);
                    Client.DoOpenShop(2);
                    break;
                case NPCTypes.NT_Map_Man:
                    Client.DoUINodeShow("ShopUI", true);
                    Client.DoOpenShop(3);
                    break;
                case NPCTypes.NT_Skill_Man:
                    Client.DoUINodeShow("ShopUI", true);
                    Client.DoOpenShop(6);
                    break;
                case NPCTypes.NT_Statuary:
                    OnCloseDialog();
                    break;
                case NPCTypes.NT_MercenaryClub:
                    Client.DoUINodeShow("MercenaryClubUI", true);              
                    // After opening the club UI, this also accepts a quest offered by this NPC, if
                    // there is one.
                    Quest quest1 = Client.QuestMgr.ContainAcceptable(m_CurrentNpcId);
                    if (quest1 != null)
                    {
                        Client.QuestMgr.AcceptQuest(quest1.ID);
                    }
                    break;
            }
        }
        else
        {
            switch (m_CurrQuest.State)
            {
                case QuestState.QS_Acceptable:
                    Client.QuestMgr.AcceptQuest(m_CurrQuest.ID);
                    // The panel is hidden after accepting.
                    gameObject.SetActive(false);
                    break;
                case QuestState.QS_Finishable:
                    Client.QuestMgr.FinishQuest(m_CurrQuest.ID);
                    // The panel stays open when the next unlocked quest belongs to this same NPC,
                    // so the QuestFinished event can refresh it in place.
                    if (!Client.QuestMgr.IsSameNPCWithNextUnLockId(m_CurrQuest.ID, m_CurrentNpcId))
                    {
                        gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }

    void showQuestDialog()
    {
        // Six passes run in fixed priority: finishable main, finishable branch, acceptable main,
        // acceptable branch, accepted main, accepted branch. The first match wins, so an NPC with
        // an acceptable main quest and a finishable branch quest shows the branch quest. Quests of
        // other types are never chosen.
        foreach (int questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.FinishNPC && quest.Type == QuestType.QT_Main)
            {
                m_CurrQuest = quest;
                return;
            }
        }

        foreach (int questId in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.FinishNPC && quest.Type == QuestType.QT_Branch)
            {
                m_CurrQuest = quest;
                return;
            }
        }

        foreach (int questId in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Main)
            {
                m_CurrQuest = quest;
                return;
            }
        }

        foreach (int questId in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Branch)
            {
                m_CurrQuest = quest;
                return;
            }
        }

        foreach (int questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Main)
            {
                m_CurrQuest = quest;
                return;
            }
        }

        foreach (int questId in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (m_CurrentNpcId == quest.AccecptNPC && quest.Type == QuestType.QT_Branch)
            {
                m_CurrQuest = quest;
                return;
            }
        }
    }

    void OnDialogEnd(int questId)
    {
        // Reacts only while the panel is active. If the NPC still has an acceptable or finishable
        // quest, the text is redrawn; otherwise the panel object is destroyed rather than hidden,
        // which runs the OnDestroy cleanup.
        if (gameObject.activeSelf)
        {
            if (Client.QuestMgr.AcceptableQuestInNPC(m_CurrentNpcId) || Client.QuestMgr.FinishableQuestInNPC(m_CurrentNpcId))
            {
                ShowDefaultDialog();
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }
    }

    void OnCloseDialog()
    {
        gameObject.SetActive(false);
    }

    public void Play(string music, bool loop)
    {
        if (!string.IsNullOrEmpty(music))
        {
            // The download is asynchronous. Unity's overloaded equality reports a destroyed
            // component as null, so a callback that arrives after teardown returns without
            // touching mSource.
            Singleton<Client>.Instance.BundleManager.DownLoadMp3(music, delegate(UnityEngine.Object obj, object userData)
            {
                if (this == null || this.gameObject == null)
                {
                    return;
                }
                AudioClip sAudio = obj as AudioClip;
                if (sAudio != null)
                {
                    isLoop = loop;
                    // Volume is taken from the background-music setting at the moment the clip
                    // arrives.
                    mSource.volume = Singleton<Client>.Instance.systemConfig.Backmusic;
                    mSource.clip = sAudio;
                    mSource.Play();
                }
            }, music, null);
        }
    }
}
