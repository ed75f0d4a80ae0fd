/*
 * Runs the role screen as two panes. The left pane shows either the role equipment page or the
 * resolve page. The right pane shows the bag, detail, equip group or red-equip change page.
 * Buttons and the PutResolveEquip event change mLeftPageState or mRightPageState, and
 * RefreshLeftPage or RefreshRightPage then destroys that side's pages, instantiates the one for
 * the current state and relabels the buttons. OnMessageFromParent has to supply role_avatar before
 * the role page is built, and new pages slide in from the side unless isDirect is set.
 */
using UnityEngine;
using System.Collections;

public class RoleUIMainController : MonoBehaviour
{
    
    public enum LeftPageState
    {
        RoleUI,
        ResoveUI,
    }

    public enum RightPageState
    {
        BagUI,
        DetailUI,
        EquipGroupUI,
        RedEquipChange,
    }

    public UILabel m_LeftBtnlbl;
    public UILabel m_RightBtnLbl;
    public GameObject m_BtnParent;

    /// <summary>
    /// Neither state is assigned before a button or event changes it, so both start at their enum's
    /// first value, RoleUI and BagUI.
    /// </summary>
    private RoleUIMainController.LeftPageState mLeftPageState;
    private RoleUIMainController.RightPageState mRightPageState;

    public GameObject rolePagePrefeb;
    public GameObject m_ResolvePagePrefab;
    public GameObject m_MainBagPrefab;
    public GameObject m_RoleDetailPrefab;
    public GameObject m_EquipGroupPrefab;
    public GameObject m_RedEuqipChangePrefab;

    private GameObject mRoleUI;
    private GameObject mResolveUI;
    private GameObject mBagUI;
    private GameObject mDetailUI;
    private GameObject m_EquipGroupUI;
    private GameObject m_RedEuqipChangeUI;

    public RoleAvatar role_avatar;
    public AudioClip equipOnSound;
    public AudioClip equipOffSound;
    public GameObject sprite_avatar;

    /// <summary>
    /// Shared by both left pages; the left tween starts them 480 units further left, at x -734.52,
    /// and moves them back here.
    /// </summary>
    private Vector3 mLeftPagePos = new Vector3(-254.52f, 0, 0);

    /// <summary>
    /// Starts true so the pages built during first setup appear in place; InitLeftPage clears it,
    /// and every page built afterwards slides in.
    /// </summary>
    private bool isDirect = true;

    void OnEnable()
    {
        Singleton<Client>.Instance.PutResolveEquip += DoPutResolveEquip;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.PutResolveEquip -= DoPutResolveEquip;
    }

    private void DoPutResolveEquip(CItem equip)
    {
        // When the resolve page is already showing, this returns without rebuilding, so the new
        // equip is not broadcast to it.
        if (mLeftPageState == LeftPageState.ResoveUI)
            return;
        mLeftPageState = LeftPageState.ResoveUI;
        RefreshLeftPage();
        // Has to follow RefreshLeftPage, because that call creates mResolveUI; the equip goes to
        // every component in the new page's hierarchy.
        mResolveUI.BroadcastMessage("SetUIOpenData", equip);
        
    }

    /// <summary>
    /// Rebuilds the left pane as the role page, which also reactivates m_BtnParent hidden by the
    /// resolve page.
    /// </summary>
    void CancleResove()
    {
        mLeftPageState = LeftPageState.RoleUI;
        RefreshLeftPage();
    }

    void OnMessageFromParent(object obj)
    {
        // obj must be a GameObject holding UIParentMessageContainer, whose first RefObject
        // supplies the avatar; setup stops if either the container or the avatar is missing.
        GameObject go = obj as GameObject;
        var parentMessage = go.GetComponent<UIParentMessageContainer>();

        if (parentMessage == null)
            return;

        role_avatar = parentMessage.RefObject[0] == null ? null : parentMessage.RefObject[0].GetComponent<RoleAvatar>();

        if (role_avatar == null)
            return;

        role_avatar.gameObject.SetActive(true);
        // The coroutine waits one frame before building the left page. RefreshRightPage below
        // therefore runs first while isDirect is still true, and the right page appears without a
        // tween.
        StartCoroutine("InitLeftPage");
        RefreshRightPage();
        RefreshBtnState();
        SetEquipResonateBtnState();
    }

    private void SetEquipResonateBtnState()
    {
        if (!Client.GuideMgr.ButtonOpened("EquipBtn") || Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(86))
        { return; }
    }
    private void OnFashionBtn() {
      Client.DoOpenUI(null,"FashionUI");
    }
    /// <summary>
    /// On the role page this switches the right pane to the equip group page, or does nothing if it
    /// is already there; on the resolve page it returns the left pane to the role page.
    /// </summary>
    void OnLeftBtn()
    {
        switch (mLeftPageState)
        {
            case LeftPageState.RoleUI:
               
                if (mRightPageState != RightPageState.EquipGroupUI)
                {
                    mRightPageState = RightPageState.EquipGroupUI;
                    RefreshRightPage();
                }
                break;
            case LeftPageState.ResoveUI:
                mLeftPageState = LeftPageState.RoleUI;
                RefreshLeftPage();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Toggles between bag and detail; from the equip group or red-equip change page it always goes
    /// to bag.
    /// </summary>
    void OnRightBtn()
    {
        if(mRightPageState == RightPageState.BagUI)
        {
            mRightPageState = RightPageState.DetailUI;
            RefreshRightPage();
        }
        else
        {
            mRightPageState = RightPageState.BagUI;
            RefreshRightPage();
        }
    }
    void RedEquipChangeBtn()
    {
        if (mRightPageState == RightPageState.RedEquipChange)
            return;
        mRightPageState = RightPageState.RedEquipChange;
        RefreshRightPage();
    }
   
    void RefreshBtnState()
    {
        
        switch (mLeftPageState)
        {
            case LeftPageState.RoleUI:               
                m_LeftBtnlbl.text = CDataMgr.GetText(41304);
                break;
            case LeftPageState.ResoveUI:
                m_LeftBtnlbl.text = CDataMgr.GetText(8331);
                break;
            default:
                break;
        }
        // The right label has one text for bag and another for detail and every other state.
        switch (mRightPageState)
        {
            case RightPageState.BagUI:                
                m_RightBtnLbl.text = CDataMgr.GetText(8275);
                break;
            case RightPageState.DetailUI:                
                m_RightBtnLbl.text = CDataMgr.GetText(8321);                
                break;
            default:
                m_RightBtnLbl.text = CDataMgr.GetText(8321);
                break;
        }
    }

    /// <summary>
    /// All four right pages are destroyed first, so the Add methods always instantiate a fresh page
    /// and only one right page exists at a time.
    /// </summary>
    void RefreshRightPage()
    {   
        DestroyPage(ref mBagUI);
        DestroyPage(ref mDetailUI);
        DestroyPage(ref m_EquipGroupUI);
        DestroyPage(ref m_RedEuqipChangeUI);
        
        switch (mRightPageState)
        {
            case RightPageState.BagUI:               
                AddBagUI();
                break;
            case RightPageState.DetailUI:               
                AddDetailUI();
                break;
                case RightPageState.EquipGroupUI:
                AddEquipGroupUI();
                break;
                case RightPageState.RedEquipChange:
                AddRedEquipChangeUI();
                break;
            default:
                break;
        }
        RefreshBtnState();
    }

    IEnumerator InitLeftPage()
    {
        yield return 0;
        isDirect = true;
        RefreshLeftPage();
        isDirect = false;
    }

    void RefreshLeftPage()
    {
        // As on the right, both left pages are destroyed first, so the null checks in the Add
        // methods always create a new instance.
        DestroyPage(ref mRoleUI);
        DestroyPage(ref mResolveUI);
        switch (mLeftPageState)
        {
            case LeftPageState.RoleUI:
                AddRoleEquipUI();
                break;
            case LeftPageState.ResoveUI:
                AddResolveUI();
                break;
            default:
                break;
        }
        RefreshBtnState();
    }

    /// <summary>
    /// Since RefreshLeftPage nulled mRoleUI, a new page is created and placed before the tween,
    /// which takes the current position as its destination. It then reactivates m_BtnParent and
    /// passes role_avatar and the equip sounds to the RoleEquipController on the page root.
    /// </summary>
    void AddRoleEquipUI() {
        if (mRoleUI == null)
        {
            mRoleUI = NGUITools.AddChild(gameObject, rolePagePrefeb);
            mRoleUI.transform.localPosition = mLeftPagePos;
        }
        LeftPageTween(mRoleUI);
        GameObjectOperator.SetGameObjectActive(m_BtnParent);

        var script = mRoleUI.GetComponent<RoleEquipController>();
        script.Avatar = role_avatar;
        script.RefreshAvatar();
        script.SetSoundEffect(equipOnSound, equipOffSound);
    }

    void AddBagUI()
    {
        if (mBagUI == null)
        {
            mBagUI = NGUITools.AddChild(gameObject, m_MainBagPrefab);            
        }
        RightPageTween(mBagUI);      
    }

    /// <summary>
    /// Uses the page's current local position as the target, moves the page 480 units left and
    /// tweens back over 0.2 seconds. When isDirect is set, the page stays where it is.
    /// </summary>
    void LeftPageTween(GameObject page)
    {
        if (isDirect)
        {
            return;
        }
        var to = page.transform.localPosition;
        var from = to;
        from.x -= 480;
        page.transform.localPosition = from;
        TweenPosition.Begin(page, 0.2f, to);
    }

    /// <summary>
    /// Mirror of LeftPageTween: the page starts 480 units to the right of its target.
    /// </summary>
    void RightPageTween(GameObject page)
    {
        if (isDirect)
        {
            return;
        }
        var to = page.transform.localPosition;
        var from = to;
        from.x += 480;
        page.transform.localPosition = from;
        TweenPosition.Begin(page, 0.2f, to);
    }

    void AddDetailUI()
    {
        if (mDetailUI == null)
        {
            mDetailUI = NGUITools.AddChild(gameObject, m_RoleDetailPrefab);            
        }
        RightPageTween(mDetailUI);
    }

    void AddResolveUI()
    {
        if (mResolveUI == null)
        {
            mResolveUI = NGUITools.AddChild(gameObject, m_ResolvePagePrefab);            
        }
        mResolveUI.transform.localPosition = mLeftPagePos;
        LeftPageTween(mResolveUI);
        // Hides m_BtnParent while resolving; AddRoleEquipUI shows it again.
        GameObjectOperator.SetGameObjectUnActive(m_BtnParent);
    }

    void AddEquipGroupUI()
    {
        if(m_EquipGroupUI == null)
        {
            m_EquipGroupUI = NGUITools.AddChild(gameObject, m_EquipGroupPrefab);
        }
        // The equip group and red-equip change pages share this fixed position, which is set
        // before the tween reads it.
        m_EquipGroupUI.transform.localPosition = new Vector3(3.88f,5.59f,0);
        RightPageTween(m_EquipGroupUI);
    }
    void AddRedEquipChangeUI()
    {
        if(m_RedEuqipChangeUI == null)
        {
            m_RedEuqipChangeUI = NGUITools.AddChild(gameObject,m_RedEuqipChangePrefab);
        }
        m_RedEuqipChangeUI.transform.localPosition = new Vector3(3.88f, 5.59f, 0);
        RightPageTween(m_RedEuqipChangeUI);
    }

    /// <summary>
    /// Nulling the field after Destroy lets the null checks in the Add methods create a new page,
    /// even though Unity removes the destroyed object only later.
    /// </summary>
    void DestroyPage(ref GameObject page)
    {
        if (page == null)
            return;
        Destroy(page);
        page = null;
    }

    void OnClose()
    {
        // Deactivates the parent rather than this object, which also disables this component and
        // runs OnDisable.
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
