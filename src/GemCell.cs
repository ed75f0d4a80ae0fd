/*
 * One selectable gem entry in the compose list. SetCell reads the gem's level, name and LvID
 * value, then shows how many groups of four inventory items with that LvID id the gem container
 * holds. Clicking makes this gem the compose target and raises the client refresh event, and every
 * enabled cell answers it by swapping its background sprite. A GemMerge event recounts the cell.
 */
using UnityEngine;

public class GemCell : MonoBehaviour
{
    public UISlicedSprite m_Background;
    public UILabel m_GemName;
    public UILabel m_GemNum;
    public int m_gemLv;
    public int m_gemID;

    private void Awake()
    {
        m_Background.spriteName = "choice_back_no";
    }

    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a hidden cell ignores both
        // client events.
        Singleton<Client>.Instance.RefreshGemEquipUI += RefreshState;
        Singleton<Client>.Instance.GemMerge += HandleGemMerge;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshGemEquipUI -= RefreshState;
        Singleton<Client>.Instance.GemMerge -= HandleGemMerge;
    }

    public void SetCell(int gemID)
    {
        m_gemID = gemID;
        m_gemLv = CDataMgr.Gem.GetData<int>(gemID, CGemTableField.Level);
        m_GemName.text = CDataMgr.Gem.GetData<string>(gemID, CGemTableField.Name);
        int nextGemID = CDataMgr.Gem.GetData<int>(gemID, CGemTableField.LvID);

        CContainer gemContianer = Client.Inventory.GetContainerEx(2);
        int totalCount = gemContianer.GetCapability();
        int itemNum = 0;
        for (int i = 0; i < totalCount; i++)
        {
            CItem tmpItem = gemContianer.LookItem(i);
            if (tmpItem != null && tmpItem.GetID() == nextGemID)
            {
                itemNum += tmpItem.m_nQuantity;
            }
        }
        // Counts under four show nothing; 9 items show *2.
        if (itemNum < 4)
            m_GemNum.text = string.Empty;
        else
            m_GemNum.text = "*" + itemNum / 4;
    }

    void OnClick()
    {
        Client.GemStoneMgr.ComposeGemID = m_gemID;
        Client.DoRefreshGemEquipUI();
    }

    void RefreshState()
    {
        if (Client.GemStoneMgr.ComposeGemID == m_gemID)
        {
            m_Background.spriteName = "choice_back";
        }
        else
        {
            m_Background.spriteName = "choice_back_no";
        }
    }

    private void HandleGemMerge(int gemID)
    {
        SetCell(m_gemID);
    }
}
