/*
 * Gang entry screen. On enable it hides the create dialog and info page and picks a layout by
 * whether the player already has a gang: members see the other-gang list with create and join
 * hidden, others get create, join and the add-gang node. Closing returns a member to the gang main
 * screen and anyone else to the game hall.
 */
using UnityEngine;


public class GangEnterController : MonoBehaviour {

    public GameObject BtnCreate;
    public GameObject BtnEnterMain;
    public GameObject BtnJoin;
    public GameObject BtnQuitToHall;
    public GameObject CreateGangUI;
    public GameObject GangInfoPage;
    public GameObject TishiLbl;
    public GameObject m_OtherGangListNode;
    public GameObject m_AddGangNode;
    public BackgroundGenerator m_Generator;

    void OnEnable()
    {
        m_Generator.SetTitle(8202);
        Helper.SetGameObjVisible(CreateGangUI, false);
        Helper.SetGameObjVisible(GangInfoPage, false);
        if (GangSenceController.mSelf.GangMgr.CurGang != null)
        {
            Helper.SetGameObjVisible(BtnCreate, false);
            Helper.SetGameObjVisible(BtnJoin, false);
            // The hint label moves to suit each layout: lower here, higher in the create/join
            // layout below.
            TishiLbl.transform.localPosition = new Vector3(0f, -12.3f, 0f);
            Helper.SetGameObjVisible(m_OtherGangListNode, true);
            Helper.SetGameObjVisible(m_AddGangNode, false);
        }
        else
        {
            Helper.SetGameObjVisible(BtnCreate, true);
            Helper.SetGameObjVisible(BtnJoin, true);
            Helper.SetGameObjVisible(m_AddGangNode, true);
            Helper.SetGameObjVisible(m_OtherGangListNode, false);
            TishiLbl.transform.localPosition = new Vector3(0f, 47.5f, 0f);
            // Bound only in the no-gang layout, where the create button is visible; it opens the
            // create dialog.
            Button.SetDelegateToButton(BtnCreate, () =>
            {
                OnClickCreate();
            });
        }

    }

    void OnDisable()
    {
        Helper.SetGameObjVisible(m_OtherGangListNode, false);
        Helper.SetGameObjVisible(m_AddGangNode, false);
    }

    void OnClickCreate()
    {
        Helper.SetGameObjVisible(CreateGangUI, true);
    }

    void OnClose()
    {
        if (GangSenceController.mSelf.GangMgr.CurGang != null)
        {
            OnEnterMain();

        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }

    }



    void OnEnterMain()
    {
        Client.DoEnterGangMain();
    }
}
