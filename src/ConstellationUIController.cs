/*
 * Hosts the constellation screen: the pager of constellation pages, the rune bag, the rune stone
 * counter and buttons for selling, battle, lock and help. When enabled it finds
 * StarMainUIController, hides it and marks its bag as open, subscribes to rune events, asks for an
 * inventory rearrange if needed, builds the page list and adds a fresh rune bag. While it is
 * active it pumps Client.Instance.Update every frame, and in LateUpdate it copies the current
 * page's id into CurSelectCons, which the pages compare against. Disabling undoes the
 * subscriptions and the bag flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConstellationUIController : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen start page stays the same across every instance of this screen.
    /// </summary>
    public static int PrePage = -1;
    public PageViewController m_PageViewController;
    public StarMainUIController StarMainUI;
    public UILabel m_RuneStoneCountLbl;
    public int[] QuesTipLlbIds;
    public int RuneBagRowCount = 12;
    string QuestionPrefabName = "QuestionTips";
    public GameObject m_BagPrefab;
    public GameObject m_BagParent;
    GameObject m_RuneBagObj;

    void OnEnable()
    {
        // Requires the view controller's first referenced object to carry a StarMainUIController.
        // Otherwise GetComponent returns null and the lines below fail.
        StarMainUI = UIRoot.mSelf.mViewController.GetComponent<UIParentMessageContainer>().RefObject[0].GetComponent<StarMainUIController>();
        Client.Instance.RuneHeritage += OnRuneHeritage;
        Client.Instance.RuneXiLian += OnXiLian;

        OnRearrange();
        Client.Instance.UpdateRuneStone += OnUpdateRuneStone;
        DoRefreshStone();
        GameObjectOperator.SetGameObjectUnActive(StarMainUI);
        StarMainUI.IsBagOpen = true;
        SetConsEquipData();

        AddRuneBag();
    }

    void OnClose()
    {
        Client.DoOpenUI(null,"StarMainUI");
    }

    void AddRuneBag()
    {
        // Replaces any earlier bag, so re-enabling never leaves two bags.
        if (m_RuneBagObj != null)
            Destroy(m_RuneBagObj);
        var obj = NGUITools.AddChild(m_BagParent,m_BagPrefab);
        m_RuneBagObj = obj;
        var bag = obj.AddComponent<RuneBag>();
        bag.RowCount = RuneBagRowCount;
    }

    void OnDestroy()
    {
        OnRearrange();
    }

    void OnDisable()
    {
        Client.Instance.RuneHeritage -= OnRuneHeritage;
        Client.Instance.RuneXiLian -= OnXiLian;
        StopAllCoroutines();
        StarMainUI.IsBagOpen = false;
        Client.Instance.UpdateRuneStone -= OnUpdateRuneStone;
    }

    void OnXiLian(CItem item, Enum_XiLianType type)
    {
        if (StarMainUI == null)
            return;
        if (!StarMainUI.XiLian.gameObject.activeSelf)
        {
            if (type == Enum_XiLianType.Enum_XiLian_Equip)
            {
                // For equipped runes, the item id is replaced with the rune manager's current
                // equip id before the wash slot is set up. The popup opens only when it is not
                // already showing.
                item.m_lItemID = Client.RuneMgr.CurEqipID;
            }
            if (item.Rune_slots != null && item.Rune_slots.Count > 0)
            {
                Client.RuneMgr.InitCurXiLianSlot(item.m_lItemID, item.Rune_slots[0].slot, type);
            }
            StarMainUI.XiLian.gameObject.SetActive(true);
        }
    }

    public void OnRuneHeritage(CItem item)
    {
        if (StarMainUI == null)
            return;
        if (!StarMainUI.Heritage.gameObject.activeSelf)
        {            
            item.m_lItemID = Client.RuneMgr.CurEqipID;            
            // Reads Rune_slots[0] with no check, so the item must have at least one slot.
            Client.RuneMgr.InitCurHeritage(item.m_lItemID,item.Rune_slots[0].slot);
            StarMainUI.Heritage.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        Client.Instance.Update();
    }

    void LateUpdate()
    {
        if (m_PageViewController.CurPageData != null 
            && Client.RuneMgr.CurSelectCons != (int)m_PageViewController.CurPageData)
        {
            // Page data is the constellation id that SetConsEquipData put in the list, so the cast
            // to int holds.
            Client.RuneMgr.CurSelectCons = (int)m_PageViewController.CurPageData;
        }
    }

    /// <summary>
    /// 设置每个阵法的数据
    /// </summary>
    void SetConsEquipData()
    {
        // Shows one page more than the number of constellations with rune data, up to MaxOpenNum.
        // For example, 2 entries give 3 pages, ids 1 to 3.
        int toaddnum = Client.RuneMgr.RuneDataMap.Count;
        /* 至少应该多一个阵法*/
        if (toaddnum == 0)
        {
            toaddnum = 1;
        }
        else
        {
            toaddnum += 1;
        }
        //设置为最大值
        if(toaddnum > RuneManagerSystem.MaxOpenNum){
            toaddnum = RuneManagerSystem.MaxOpenNum;
        }

        // Page indexes start at 0 while ids start at 1. For example, CurSelectCons 3 opens page
        // index 2, and a selection at or above MaxOpenCons opens the last open one. Results below
        // 0 are clamped to 0.
        if (Client.RuneMgr.CurSelectCons >= Client.RuneMgr.MaxOpenCons)
        {
            PrePage = Client.RuneMgr.MaxOpenCons - 1;
        }
        else
        {
            PrePage = Client.RuneMgr.CurSelectCons - 1;
        }

        if (PrePage < 0)
        {
            PrePage = 0;
        }
        List<int> array = new List<int>();

        for (int i = 1; i < toaddnum + 1; i++)
        {
            array.Add(i);
        }
        RemoveUnOpenCons(array, toaddnum);
        m_PageViewController.SetDataSources<int>(array, PrePage);
    }

    //移除未开放的阵法
    void RemoveUnOpenCons(List<int> constellationsIdList, int count)
    {
        // Checks only the constellation whose id equals the count, which is the last id added.
        // That entry is dropped when it is not open yet.
        var constel = Client.RuneMgr.GetConsDataById(count);
        //最后一个也不符合开放条件
        if (!constel.IsOpen())
        {
            constellationsIdList.RemoveAt(constellationsIdList.Count - 1);
        }
    }


    void OnRearrange()
    {
        // Inventory bag 3 is rearranged on enable and on destroy, and only when the inventory
        // reports that it needs it.
        if (Client.Inventory.NeedRearrange(3))
        {
            CClientSendMessage.SendInventoryRearrange(3);
        }
    }

    void OnOneKeySell()
    {
        MessageBox msgbox = new MessageBox();
        // Selling needs two confirmations in a row before the one-key sell request goes out.
        msgbox.Show(CDataMgr.GetText(46006),this.gameObject, () =>
        {
            MessageBox OkCancel = new MessageBox();
            OkCancel.Show(CDataMgr.GetText(45003),this.gameObject, () =>
            {
                CClientSendMessage.SendRuneOneKeySell();
            }, null);
        }, null);
    }

    void OnBattleBtn()
    {
        Client.DoOpenUI(null, "ZodiacUI");
    }

    void OnLockBtn( bool mChecked)
    {
        Client.RuneMgr.IsLockPress = mChecked;
    }


    #region UiUpdate

    void OnUpdateRuneStone()
    {
        RefreshStone();
    }

    void RefreshStone()
    {
        StartCoroutine(WaitToChangeNum());
    }

    IEnumerator WaitToChangeNum()
    {
        // Waits one second before playing the effect and updating the count.
        yield return new WaitForSeconds(1f);
        GameObjectOperator.PlayGemCombineEffect(m_RuneStoneCountLbl.gameObject, new Vector2(120/2880f, 120/2880f));
        DoRefreshStone();
    }

    void DoRefreshStone()
    {       
        var maintext = CDataMgr.GetText(8008);
        m_RuneStoneCountLbl.text = string.Format(maintext, Client.ClientRole.rune_stone);
    }
    #endregion

    
    /// <summary>
    /// 问号 Tip
    /// </summary>
    void OnQuestionTip()
    {
        // The tip is added under this object's grandparent and placed at z -50.
        GameObject loadtip = NGUITools.AddChildByPath(QuestionPrefabName, this.transform.parent.parent.gameObject);
        if(loadtip == null)
        {
            return ;
        }
        loadtip.transform.localPosition = new UnityEngine.Vector3 (0,0,-50);
        QuestionTips questiontips = loadtip.GetComponent<QuestionTips>();
        questiontips.SetQuestionTips(46015, this.QuesTipLlbIds);
    }
}
