/*
 * Detail panel for one fairy equipment slot: shows the equip's coloured name, icon and effect
 * lines, and sets one action button. SetEquipId stores the equip, slot and fairy so RefreshUI can
 * redraw on inventory changes or when the combine panel returns here after crafting. The button is
 * decided a frame later in WaitToRefreshBtn: close if the fairy already has that slot filled,
 * equip if the item is owned, otherwise get. Get either opens a battle or swaps to the sibling
 * combine panel through the parent FairyEquipUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FairyEquipInfoUI : MonoBehaviour
{
    public UILabel[] m_Attrs;
    public FairyEquipNoClickCell m_EquipCell;
    public UILabel m_EquipName;
    public UILabel m_EquipCount;
    public UIButtonMessage m_MessageBtn;
    private int mEquipId;
    private int mFairyId;
    private int mPos;
    void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += RefreshUI;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshUI;
    }


    public void RefreshUI()
    {
        SetEquipId(mEquipId, mPos,mFairyId);
    }
    public void SetEquipId(int equipId, int pos,int fairyId)
    {
        mEquipId = equipId;
        mFairyId = fairyId;
        mPos = pos;
        CFairyEquip equip = new CFairyEquip(equipId);
        m_EquipName.text = equip.GetColorName();
        m_EquipCell.SetItemData(equip);
        List<EffectAndNum> effts = equip.GetEquipEffects();
        // Labels past the effect count are hidden; effects beyond the label array are not shown.
        for (int i = 0; i < m_Attrs.Length; i++)
        {
            if (i < effts.Count)
            {
                GameObjectOperator.SetGameObjectActive(m_Attrs[i]);
                m_Attrs[i].text = effts[i].PackEffectColorString();
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_Attrs[i]);
            }
        }
        // A new coroutine starts on every call, including each inventory-driven refresh.
        StartCoroutine(WaitToRefreshBtn());
    }

    IEnumerator WaitToRefreshBtn()
    {
        // Waits one frame, then stops if the panel was destroyed meanwhile, as happens when
        // FairyEquipUI destroys itself on a put-on event.
        yield return 0;
        if (this == null || gameObject == null)
        {
            yield break;
        }
        int countHave = Client.Inventory.GetFairyBag().GetItemCountByItemId(mEquipId);
        m_EquipCount.text = string.Format(CDataMgr.GetText(10631), countHave);
        // The slot check runs before the owned count, so a filled slot always shows the close
        // action.
        if (Singleton<Client>.Instance.FairyMgr.GetFairy(mFairyId).EquipPoss.Contains(mPos))
        {
            m_MessageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(4);
            m_MessageBtn.functionName = "OnClose";
            yield break;
        }
        if (countHave > 0)
        {
            m_MessageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(201);
            m_MessageBtn.functionName = "OnEquipBtn";

        }
        else
        {
            m_MessageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47114);
            m_MessageBtn.functionName = "OnGetBtn";
        }
    }

    void OnClose()
    {
        // Asks the parent to close; DontRequireReceiver avoids an error when the parent has no
        // OnClose handler.
        gameObject.transform.parent.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
    }

    private void OnEquipBtn()
    {
        CClientSendMessage.SendFairyEquipPutOn(mFairyId, mPos, mEquipId);
    }

    /// <summary>
    /// Same scene id rules as the combine panel: 0 or above leads to a battle or prompt 47026,
    /// negative opens the combine panel for this equip.
    /// </summary>
    private void OnGetBtn()
    {
        CFairyEquip equip = new CFairyEquip(mEquipId);
        int sceneId = equip.GetSceneId();
        if (sceneId >= 0)
        {
            if (sceneId == 0 || Client.BattleMgr.CheckBattleOpened(sceneId) == false)
            {
                Client.DoTishiCentreSimple(47026, 1);
            }
            else
            {
                GuideViewController guideCtrl = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                if (guideCtrl != null)
                {
                    guideCtrl.OpenBattle(sceneId);
                }
            }
        }
        else
        {
           GameObjectOperator.SetGameObjectUnActive(gameObject);
            FairyEquipCombineUI equipCombine = transform.parent.GetComponent<FairyEquipUI>().m_EquipCombineUI;
            GameObjectOperator.SetGameObjectActive(equipCombine);
            equipCombine.SetEquipId(mEquipId);
        }
        
    }
   
}
