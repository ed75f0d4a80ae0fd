/*
 * Displays one roulette award row: its level label, the item icons and a claim button.
 * RouletteAwardController calls SetData to set the button state and rebuild the icons.
 * OnObtainGift sends a claim for m_level. The confirmation arrives through the GetRouletteAward
 * event, which every row receives, and RestBtn disables the button only on the row whose level
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class RouletteAwardItemController : MonoBehaviour {

    //按键Bt
    public UIImageButton m_obtainBtn;

    //预置
    public GameObject m_awardPrefab;

    //父预置
    public GameObject m_awardParent;

    //按键Txt
    public UILabel m_btnLabel;

    //Level显示
    public UILabel m_levelLabel;

    //关卡Level标示
    private int m_level;

    void Awake()
    {
        Singleton<Client>.Instance.GetRouletteAward += RestBtn;
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.GetRouletteAward -= RestBtn;
    }
    /// <summary>
    /// 设置按钮状态 2:展示已领取按钮
    /// </summary>
    public void SetData(int level,int btnFlag, List<PBAward> awards)
    {
        // The level is also the score threshold used for enabling the button below.
        m_level = level;
        m_levelLabel.text = string.Format("{0:d}{1}",m_level, CDataMgr.GetText(EClientText.E_CT_3246)); 
        //btnFlag为2代表已领取
        if (btnFlag == 2)
        {
            m_btnLabel.text = CDataMgr.GetText( EClientText.E_CT_3029);
            m_obtainBtn.enable = false;
        }
            //其他代表未领取
        else {
            m_btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3030);

            // The button is enabled only when the current score reaches the level: a score of 30
            // against level 50 leaves it disabled.
            if (Client.RouletteMgr.MyScore >= level)
            {
                m_obtainBtn.enable = true;
            }
            else
            {
                m_obtainBtn.enable = false;
            }
        }
        // Old icons are removed before the new ones are added, so repeated refreshes do not stack
        // icons.
        ClearData();
        foreach (PBAward itr in awards)
        {
            // Only item awards get an icon, with param1 as the item id and param2 as the count.
            if (itr.type == NetCommon.AWARDTYPE_ITEM)
            {
                AddItem((int)itr.param1, itr.param2);
            }
        }
        m_awardParent.GetComponent<UIGrid>().repositionNow = true;
    }
   
	/// <summary>
    /// 清理数据
    /// </summary>
    void ClearData()
    {
        // Destroys the cells at once rather than at the end of the frame, before new cells are
        // added under the same parent.
        ItemCellProto[] items = m_awardParent.GetComponentsInChildren<ItemCellProto>();
        for (int i = 0; i < items.Length; i++)
        {
            DestroyImmediate(items[i].gameObject);
        }
    }

    /// <summary>
    /// 添加单个奖励物品
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    void AddItem(int itemId, int count)
    {
        // Ids of zero or less add nothing, and the count text is set only for a positive count.
        if (itemId > 0)
        {
            GameObject awardGo = NGUITools.AddChild(m_awardParent, m_awardPrefab);
            ItemCellProto cell = awardGo.GetComponent<ItemCellProto>();
            cell.SetItemProto(itemId);
            if (count > 0)
            {
                cell.SetItemCountAdColor(count);
            }
        }
    }

    /// <summary>
    /// 请求领取奖励
    /// </summary>
    void OnObtainGift()
    { 
        if(m_level>0)
            CClientSendMessage.SendRouletteAwardGet(m_level);
    }

    /// <summary>
    /// 通知已经得到
    /// </summary>
    /// <param name="level"></param>
    void RestBtn(int level)
    {
        // Every row receives this event; only the row with the matching level switches to the
        // claimed state and shows a green floating tip on its button.
        if (m_level==level)
        {
          
            m_obtainBtn.enable = false;
            m_btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3029);
            TextTip.Add("Prefab/UI/TextTip", m_obtainBtn.gameObject, CDataMgr.GetText(7087),Color.green);
        }   
    }
}
