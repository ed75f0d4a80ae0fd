/*
 * Shows a quest giver's state in the city and controls whether it appears at all. Each of the four
 * quest events calls Refresh. Refresh first runs CheckNPCVisable, which activates or deactivates
 * the whole object based on the NPC's lock-control quest list. It then shows a single marker
 * sprite, choosing finishable over acceptable over accepted quests, or creates a name title when
 * no marker applies. A click opens the city's NPC dialog with this NPC's ID, unless the NPC's type
 * excludes it.
 */
using System;
using EasyMotion2D;
using UnityEngine;

/// <summary>
/// This is the display component of questor.
/// </summary>
public class Npc : CityObject
{
    // The unique id of a questor
    public int ID;

    // Display the name of the questor
    public GameObject titlePrefab;
    public NpcDialog npcDialog;

    // Exclamation mark sprite for questor who has quests finishable
    public EasyMotion2D.Sprite finishableSprite;

    // Question mark sprite for questor who has quest acceptable
    public EasyMotion2D.Sprite acceptableSprite;

    // Star sprite for questor who has quest accepted
    public EasyMotion2D.Sprite acceptedSprite;

    // Diamond questor
    public EasyMotion2D.Sprite gemSaler;

    // Equip questor
    public EasyMotion2D.Sprite equipSaler;

    // The sprite renderer
    public EasyMotion2D.SpriteRenderer spriteRenderer;
    
    private SpriteAnimationClip[] m_Clips;
    private float m_CurrentTime;
    private SpriteAnimationClip m_CurrentClip;

    private int m_Flag = 0;

    /// <summary>
    /// Result of the most recent CheckNPCVisable call. It is reset to false at the start of every
    /// check.
    /// </summary>
    private bool m_bCanVisableByQuest;
    void Awake()
    {
        // RenderObject is this object's own renderer, which CheckNPCVisable shows or hides. The
        // spriteRenderer field holds the quest marker, which is toggled on its own object.
        RenderObject = GetComponent<EasyMotion2D.SpriteRenderer>();
        // All four events are routed to OnRefresh. That handler ignores the quest id and
        // re-evaluates everything.
        Singleton<Client>.Instance.QuestAcceptable += OnRefresh;
        Singleton<Client>.Instance.QuestFinishbale += OnRefresh;
        Singleton<Client>.Instance.QuestAccepted += OnRefresh;
        Singleton<Client>.Instance.QuestFinished += OnRefresh;
    }


    /// <summary>
    /// Created at most once, because both title helpers only instantiate while this is null.
    /// </summary>
    NpcTitle displayName;
    
    void OnDestroy()
    {
        Singleton<Client>.Instance.QuestAcceptable -= OnRefresh;
        Singleton<Client>.Instance.QuestFinishbale -= OnRefresh;
        Singleton<Client>.Instance.QuestAccepted -= OnRefresh;
        Singleton<Client>.Instance.QuestFinished -= OnRefresh;

        // The runtime exists only if PlayeEquipGroup created it.
        if(mEquipGroupRuntime != null)
        {
            mEquipGroupRuntime.Clear();
        }
    }
	
    // Init the questor by giving the id
    public void Init(int id)
    {
        // ID is set before Refresh because every table lookup and quest match inside Refresh is
        // keyed on it.
        ID = id;
        Refresh();
        GameObject go = this.gameObject;
        Singleton<AvatarTool>.Instance.AddDebugInfo(ref go, CDataMgr.NPC.GetData<string>(ID, WDB_NpcField.Name));
    }

    private EquipGroupRunTimeData mEquipGroupRuntime = null;
    public void PlayeEquipGroup()
    {
        int nEquipGroupId = CDataMgr.NPC.GetData<int>(ID, WDB_NpcField.Equip_GroupId);
        // A group id of zero or less means the NPC has no equipment group.
        if (nEquipGroupId <= 0)
        {
            return;
        }

        // Created lazily and then reused, so repeated calls only switch the group id.
        if (mEquipGroupRuntime == null)
        {
            mEquipGroupRuntime = new EquipGroupRunTimeData(
            this.gameObject.GetComponent<EasyMotion2D.SpriteAnimation>());
        }
        mEquipGroupRuntime.SetEquipGroupId(nEquipGroupId, null);
    }

    void OnEnable()
    {
        // Runs on every activation, including the one that CheckNPCVisable triggers from an
        // inactive Refresh.
        Refresh();
    }
	
    void OnClick()
    {
        if(!m_ReceiveClickEvent) return;
        int iType = CDataMgr.NPC.GetData<int>(this.ID, WDB_NpcField.Type);
        // The dialog only opens when a CityControl instance exists. The delegate hands this NPC's
        // ID to the dialog's OnOpen.
        if(CityControl.mSelf != null && iType != 5
            && iType != 7)
        {
            CityControl.mSelf.NpcDlg.OpenNPC<NpcDialog>(delegate(NpcDialog o)
            {
                o.OnOpen(ID);
            });
        }
    }

    void Refresh()
    {
        // An inactive object hides its marker and only re-checks quest visibility; if that
        // activates it, OnEnable runs the full refresh.
        if (!gameObject.activeSelf)
        {
            //DeActive the sprite if the object is not enable;
            spriteRenderer.gameObject.SetActive(false);
            spriteRenderer.visible = false;
            CheckNPCVisable();
            return;
        }

        // Visibility is re-evaluated first, so the activeSelf checks inside the title helpers see
        // its result.
        CheckNPCVisable();
        DisPlayNpcName();
        // The marker is hidden by default. Each loop below re-shows it with one sprite and returns
        // on its first match, which gives finishable quests priority over acceptable ones and
        // acceptable over accepted.
        spriteRenderer.gameObject.SetActive(false);
        spriteRenderer.visible = false;

        foreach (int key in Client.QuestMgr.FinishableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(key);
            // Finishable quests match on FinishNPC. The acceptable and accepted loops match on
            // AccecptNPC instead.
            if (quest.FinishNPC == this.ID)
            {
                spriteRenderer.gameObject.SetActive(true);
                spriteRenderer.visible = true;

                // Set finishable quest sprite
                spriteRenderer.GetSpriteTransform(0).sprite =  finishableSprite ;
                
                return;
            }
        }

        foreach (int key in Client.QuestMgr.AcceptableQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(key);
            if (quest.AccecptNPC == this.ID)
            {
                spriteRenderer.gameObject.SetActive(true);
                spriteRenderer.visible = true;

                // Set accpetable quest sprite
                spriteRenderer.GetSpriteTransform(0).sprite = acceptableSprite;
                
                return;
            }
        }

        foreach (int key in Client.QuestMgr.AcceptedQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(key);
            if (quest.AccecptNPC == this.ID)
            {
                spriteRenderer.gameObject.SetActive(true);
                spriteRenderer.visible = true;

                // Set accepted quest sprite
                spriteRenderer.GetSpriteTransform(0).sprite = acceptedSprite;
                
                return;
            }
        }
        // Reached only when no quest marker applies.
        specialNpc();
    }

    private void DisPlayNpcName()
    {
        int type = CDataMgr.NPC.GetData<int>(ID, WDB_NpcField.Type);
        int nMapID = (int)CDataMgr.NPC.GetData(ID, WDB_NpcField.MapID);
        // A title is created only for this one type value, only while the player is on the NPC's
        // map, and only while LeftBottom is active. The LeftBottom transform is handed to the
        // title.
        if (this.gameObject.activeSelf && type == 7
            && Client.CurrentMapID == nMapID && displayName == null && CityControl.mSelf.LeftBottom.activeSelf)
        {
            // Instantiate returns a plain Object, so it is cast to GameObject before the NpcTitle
            // component is fetched.
            displayName = ((GameObject)Instantiate(titlePrefab, transform.position, transform.rotation)).GetComponent<NpcTitle>();

            displayName.SetTitle(type,gameObject ,RenderObject ,CityControl.mSelf.LeftBottom.transform ,ID);

        }
    }

    private void specialNpc()
    {
        int type = CDataMgr.NPC.GetData<int>(ID, WDB_NpcField.Type);
        int nMapID = (int)CDataMgr.NPC.GetData(ID, WDB_NpcField.MapID);
        // Same conditions as DisPlayNpcName, except that any positive type qualifies.
        if (this.gameObject.activeSelf && type > 0
            && Client.CurrentMapID == nMapID && displayName == null && CityControl.mSelf.LeftBottom.activeSelf)
        {
            displayName = ((GameObject)Instantiate(titlePrefab, transform.position, transform.rotation)).GetComponent<NpcTitle>();
           
            displayName.SetTitle( type,gameObject ,RenderObject ,CityControl.mSelf.LeftBottom.transform , ID);
          
        }
    }

    
    void OnRefresh(int questId)
    {
        Refresh();
    }

    bool IsDiscussCentreBGVisible()
    {
        // Looks the object up by name. A missing object counts as not visible.
        GameObject discussCentre = GameObject.Find("DiscussCentre");
        if (discussCentre != null)
        {
            return discussCentre.activeSelf;
        }

        return false; 
    }

    void CheckNPCVisable()
    {
        // LockCtrl is a comma-separated list of quest-id and state pairs, such as "101,3,102,0".
        // An empty value or "0" leaves the flag false, so the NPC ends up hidden.
        string strLockCtrl = (string)CDataMgr.NPC.GetData(ID, WDB_NpcField.LockCtrl); 
        m_bCanVisableByQuest = false;
        if (!string.IsNullOrEmpty(strLockCtrl) && strLockCtrl != "0")
        {
            int indexMax = -1;
            char[] charSplit = new char[] { ',' };
            // Pairs must be complete and numeric. An odd entry count throws when reading i + 1,
            // and a non-number makes int.Parse throw.
            string[] strArray = strLockCtrl.Split(charSplit, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (int key in Client.QuestMgr.AcceptedQuests)
            {
                for (int i = 0; i < strArray.Length; i += 2)
                {
                    int questID = int.Parse(strArray[i]);
                    int questState = int.Parse(strArray[i + 1]);
                    // Integer division means only states 2 and 3 pass here, and of those only
                    // state 3 makes the NPC visible. If several accepted quests match, the pair
                    // that sits latest in the list wins through indexMax.
                    if (key == questID && questState/2 == 1)
                    {
                        if (i > indexMax)
                        {
                            indexMax = i;
                            m_bCanVisableByQuest =  questState == 3 ? true : false;
                        }
                        // Only the first pair for a given quest id is considered.
                        break;
                    }
                }
            }

            // Each pass resets indexMax, so a match in a later pass overrides the earlier passes:
            // finishable overrides accepted, and finished overrides both.
            indexMax = -1;
            foreach (int key in Client.QuestMgr.FinishableQuests)
            {
                for (int i = 0; i < strArray.Length; i += 2)
                {
                    int questID = int.Parse(strArray[i]);
                    int questState = int.Parse(strArray[i + 1]);
                    if (key == questID && questState/2 == 1)
                    {
                        if (i > indexMax)
                        {
                            indexMax = i;
                            m_bCanVisableByQuest = questState == 3 ? true : false;
                        }
                        break;
                    }
                }
            }

            indexMax = -1;
            foreach (int key in Client.QuestMgr.FinishedQuests)
            {
                for (int i = 0; i < strArray.Length; i += 2)
                {
                    int questID = int.Parse(strArray[i]);
                    int questState = int.Parse(strArray[i + 1]);
                    if (key == questID)
                    {
                        if (i > indexMax)
                        {
                            indexMax = i;
                            // Finished quests match any state, and an odd state makes the NPC
                            // visible. With "101,3,102,0", an accepted quest 101 shows the NPC,
                            // but once quest 102 is finished its even state hides it again.
                            m_bCanVisableByQuest = questState % 2 == 1 ? true : false;
                        }
                        break;
                    }
                }
            }
        }

        if (m_bCanVisableByQuest)
        {
            // Activating the object fires OnEnable, which runs Refresh again.
            gameObject.SetActive(true);
            RenderObject.visible = true;
        }
        else
        {
            gameObject.SetActive(false);
            RenderObject.visible = false;
        }
    }

}
