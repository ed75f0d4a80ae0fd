/*
 * Turns single-finger touches on the 2D camera into clicks on NPC targets that are hit-tested by
 * hand against rectangles. Each GameHallBtn pairs a Target with a rectangle offset from the
 * target's position, and its Enable flag is switched on once the player's level reaches the NPC's
 * unlock level, both at Awake and on later level-ups. Update watches the touch count from frame to
 * frame: a new press picks a target, and a release sends "OnClick" to that target if the finger
 * stayed close to where it started.
 */
using UnityEngine;

public class NPCTouch : MonoBehaviour
{
    public GameHallBtn[] Btns;

    public Camera camera2D;

    /// <summary>
    /// The target chosen when the press began; it is cleared when the touch is released.
    /// </summary>
    private GameObject m_ChoosedObject = null;

    private Vector2 m_OldPostion;

    private Vector2 m_LastPostion;

    /// <summary>
    /// Touch count from the previous frame. A change from 0 to more than 0 marks a press, and a
    /// change back to 0 marks a release.
    /// </summary>
    private int m_nOldTouchCount = 0;

    /// <summary>
    /// Limit on the squared screen distance, so 10000 allows a drag of under 100 pixels. A move of
    /// (60, 70) gives 3600 + 4900 = 8500, which still counts as a click.
    /// </summary>
    public static readonly float touchDiff = 10000f;

    void Awake()
    {
        // Unsubscribed in OnDestroy so that the singleton stops calling into a destroyed
        // component.
        Singleton<Client>.Instance.ExpLevelChanged += OnLevelUp;
        for (int i = 0; i < Btns.Length; i++)
        {
            if (!Btns[i].Enable)
            {
                // Only targets carrying an Npc component are checked here; any other button keeps
                // the Enable value it was configured with.
                Npc npc = Btns[i].Target.GetComponent<Npc>();
                if (npc != null)
                {
                    int iLevel = (int)CDataMgr.NPC.GetData(npc.ID, WDB_NpcField.Unlock);
                    if (Client.ClientRole.level >= iLevel)
                    {
                        Btns[i].Enable = true;
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= OnLevelUp;
    }

    void OnEnable()
    {
        // Awake has already enabled the unlocked buttons, so only the targets that are still
        // locked get hidden. OnLevelUp shows them again later.
        for (int i = 0; i < Btns.Length; i++)
        {
            if (!Btns[i].Enable)
            {
                Btns[i].Target.SetActive(false);
            }
        }
    }

    void Start()
    {
        InitBtns();
    }

    void InitBtns()
    {
        // Caches the rectangle's world-space top-left corner as the target position plus the
        // collider's x and y offsets. This runs once in Start, so later moves of a target are not
        // tracked.
        for (int i = 0; i < Btns.Length; i++)
        {
            GameObject obj = Btns[i].Target;
            Vector3 v3 = obj.transform.position;
            Btns[i].m_MapColliderStart.x = v3.x + Btns[i].m_Collider.x ;
            Btns[i].m_MapColliderStart.y = v3.y + Btns[i].m_Collider.y ;
        }
    }

    void SetChoosed(Vector3 postion)
    {
        
        Vector3 point3D = camera2D.ScreenToWorldPoint(postion);
        for (int i = 0; i < Btns.Length; i++)
        {
            // The rectangle extends right and downward from the cached corner. With a corner at
            // (10, 20), a width of 4 and a height of 6, a hit needs x in 10..14 and y in 14..20.
            // The first enabled match wins, and a miss leaves the choice unchanged.
            if (Btns[i].Enable && point3D.x >= Btns[i].m_MapColliderStart.x && point3D.x <= Btns[i].m_MapColliderStart.x + Btns[i].m_Collider.width && point3D.y >= Btns[i].m_MapColliderStart.y - Btns[i].m_Collider.height && point3D.y <= Btns[i].m_MapColliderStart.y)
            {
                m_ChoosedObject = Btns[i].Target;
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.Btns == null || this.Btns.Length == 0)
        {
            // 没有按钮控件就退出
            return;
        }

        bool isClick = false, isActive = false;
        if (Input.touchCount > 0)
        {
            // A target is picked only on the first frame of a touch and only when UICamera reports
            // no pressed object, so a press that starts on UI never selects an NPC.
            if (m_nOldTouchCount == 0 && !UICamera.TouchPressObject)
            {
                m_OldPostion = Input.GetTouch(0).position;
                SetChoosed(new Vector3(m_OldPostion.x, m_OldPostion.y));
            }
            if (m_ChoosedObject != null)
            {
                m_LastPostion = Input.GetTouch(0).position;
            }
            m_nOldTouchCount = Input.touchCount;
        }
        else 
        {
            if (m_nOldTouchCount > 0)
            {
                isActive = m_ChoosedObject != null;
                // The click is dropped if a UI object is pressed at release, or if the finger
                // moved too far between the first and last recorded positions.
                if (!UICamera.TouchPressObject && isActive)
                {
                    Vector2 diff = m_LastPostion - m_OldPostion;
                    if (diff.sqrMagnitude < touchDiff)
                    {
                        isClick = true;
                    }
                }
                m_nOldTouchCount = 0;
            }
            if (isActive)
            {
                if (isClick)
                    m_ChoosedObject.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
                // The selection is cleared after every release that had a target, whether or not
                // it counted as a click.
                m_ChoosedObject = null;
            }
        }
    }

    void OnLevelUp(bool bLevelUp)
    {
        // Same unlock check as in Awake, but the target is also reactivated because OnEnable may
        // have hidden it.
        if (bLevelUp)
        {
            for (int i = 0; i < Btns.Length; i++)
            {
                if (!Btns[i].Enable)
                {
                    Npc npc = Btns[i].Target.GetComponent<Npc>();
                    if (npc != null)
                    {
                        int iLevel = (int)CDataMgr.NPC.GetData(npc.ID, WDB_NpcField.Unlock);
                        if (Client.ClientRole.level >= iLevel)
                        {
                            Btns[i].Enable = true;
                            Btns[i].Target.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
