/*
 * Drives one socket of a constellation's rune-inlay panel. It shows the embedded rune, a row of
 * coloured star sprites and an optional suit short-name bubble, and opens a tooltip with heritage,
 * refine and unload actions. SetItem hides the stars and clears the stored constellation ID, so
 * SetStar must be called afterwards both to show stars and to let OnClick recognise the red-rune
 * case. SetRuneCellType, together with the OnEnable and OnDisable pair, controls the type badge
 * and the special background.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 符文镶嵌格子Cell
/// </summary>
public class RuneLayInItemCell : EquipBaseItemCell
{
    /// <summary>
    /// SetStar(int) uses this as the default socket number.
    /// </summary>
    public int Slot; //镶嵌格子孔的号码，主要用来计算颜色
    public UISprite[] sprites;
    public UISprite TypeSprite;
    public UILabel TypeLabel;
    public GameObject BackgroundForSpecail;
    private GameObject mBackForShortName;
    public bool bToolTip = true;
    public bool IsShowBtn = true;
    private string BackgroundForShortName = "Constellation/RuneForShortName";
    /// <summary>
    /// Stays -1 until SetStar runs; OnClick looks this ID up in the red-rune map.
    /// </summary>
    private int mConId = -1;
    /// <summary>
    /// 得到图标所对应的符文
    /// </summary>
    /// <returns>对应符文</returns>
    public CItem GetItem()
    {
        return wk as CItem;
    }


    /// <summary>
    /// 设置符文镶嵌格子的物品
    /// </summary>
    /// <param name="item">设置在<paramref name="item"/></param>
    public void SetItem(CItem item)
    {
        SetItemData(item);
        // Clearing the constellation ID here means a cell refilled without a later SetStar is not
        // treated as a red-rune socket.
        mConId = -1;
        // Passing true hides every star as well as resetting its sprite name.
        InitStar(true);
        AddSuitShortName(item);
    }

    private void AddSuitShortName(CItem item)
    {
        string shortName = string.Empty;
        if (item != null)
        {
            shortName = Client.RuneMgr.GetSuitShortName(item.GetID());
           
        }else
        {
            // A null item hides the bubble here, and the empty short name then hides it again
            // below.
            if(mBackForShortName != null)
            {
                GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
            }
        }
        if (shortName != string.Empty)
        {
            if (mBackForShortName == null)
            {
                mBackForShortName = NGUITools.AddChildByPath(BackgroundForShortName, this.gameObject);
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(mBackForShortName);
            }
            UILabel label = mBackForShortName.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = shortName;
            }
            UISprite colorBack = mBackForShortName.GetComponentInChildren<UISprite>();
            if (colorBack != null)
            {
                colorBack.color = item.GetQuatityColor();
            }
        }
        else
        {
            if (mBackForShortName != null)
            {
                GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
            }
        }
    }
    private void OnEnable()
    {
        base.OnEnable();
        if (BackgroundForSpecail != null)
        {
            BackgroundForSpecail.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (TypeLabel != null)
        {
            // The type label is hidden on disable and nothing here shows it again on enable, so
            // SetRuneCellType has to run again after the cell returns.
            TypeLabel.gameObject.SetActive(false);
        }
        if (BackgroundForSpecail != null)
        {
            BackgroundForSpecail.SetActive(false);
        }
    }
    /// <summary>
    /// 开格子价钱的计算方式：(次数+1)*基础价格
    /// </summary>
    /// <param name="nTime"></param>
    /// <returns></returns>
    static public int CostNumber(int nTime)
    {
        int nInitCost = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
        // Same linear rule as the bag cell: with no earlier openings the price is exactly BagCost.
        return (nTime + 1) * nInitCost;
    }

    //点击功能
    private void OnClick(object o)
    {
        // Checks run in order: a socket whose constellation is in the red-rune map only shows a
        // hint, a locked socket shows a system text, and the tooltip opens last.
        if (Client.RuneMgr.RedRuneDataMap.ContainsKey(mConId))
        {
            Client.DoTishiCentreSimple(47281, 1);
        }
        else if(m_bLock)
        {
            Client.ShowSystemText(EClientText.E_CT_8017);
        }
        else if (bToolTip)
        {
            CustomToolTips(DoAddCustomToolTipsBtn());
        }
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> resList = new List<ToolTipButton>();
        // With IsShowBtn false the tooltip opens with no action buttons.
        if (IsShowBtn)
        {
            AddTipsCustomBtn(ref resList, 3154, Heritage, string.Empty);
            AddTipsCustomBtn(ref resList, 46009, Xilian, string.Empty);
            AddTipsCustomBtn(ref resList, 44010, UnloadRune, string.Empty);
        }
        return resList;
    }

    /// <summary>
    /// 传承功能
    /// </summary>
    /// <param name="item"></param>
    private void Heritage(CItemProto item)
    {
        CItem heritageItem = item as CItem;
        Client.DoHeritage(heritageItem);
    }
    private void Xilian(CItemProto item)
    {
        CItem xiLianItem = item as CItem;
        Client.DoXiLian(xiLianItem, Enum_XiLianType.Enum_XiLian_Equip);
    }
    /// <summary>
    /// 强制卸下符文
    /// </summary>
    /// <param name="item"></param>
    private void UnloadRune(CItemProto item)
    {
        CItem runeItem = item as CItem;
        // The unload request needs the socket number from the rune's first slot entry; a rune
        // without slot entries sends nothing.
        if (runeItem.Rune_slots.Count > 0)
        {
            CClientSendMessage.SendRuneUnLoad(Client.RuneMgr.CurSelectCons, runeItem.Rune_slots[0].slot, -1);  
        }
    }

    public void InitStar(bool isFisrt = false)
    {
        if (sprites == null)
        {
            return;
        }
        for (int i = 0; i < sprites.Length; i++)
        {
            UISprite sprite = sprites[i];
            if (sprite != null)
            {
                // Every sprite is set back to the white star name so SetStar recolours from a
                // known state.
                sprite.spriteName = "star_2";
                if (isFisrt)
                {
                    sprite.gameObject.SetActive(false);
                }
            }
        }
    }
    public void SetStar(int consId, int slot)
    {
        if (sprites == null)
        {
            return;
        }

        // InitStar is called without hiding, since the loop below sets each sprite's visibility
        // itself.
        InitStar();
        mConId = consId;
        // The list holds one colour code per star; sprites beyond its length are hidden.
        List<int> stars = Client.RuneMgr.GetEquipRuneStarNum(wk, consId, slot);
        for (int i = 0; i < sprites.Length; i++)
        {
            UISprite sprite = sprites[i];
            if (sprite != null)
            {
                if (i < stars.Count)
                {
                    int star = stars[i];
                    // Example: codes [5, 6, 3] over four sprites give purple, white, pink and a
                    // hidden fourth star; any code other than 5 or 6 falls through to pink.
                    if (star == 5)//紫色
                    {
                        sprite.spriteName = "purple_star";
                    }
                    else if (star == 6)//白色
                    {
                        sprite.spriteName = "star_2";
                    }
                    else
                    {
                        sprite.spriteName = "pink_star";//粉色
                    }
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite.gameObject.SetActive(false);
                }

            }
        }
    }

    public void SetStar(int consId)
    {
        // Uses the inspector-set Slot as the socket number.
        SetStar(consId, Slot);
    }

    public void SetRuneCellType(int type)
    {
        // Types 1 and 2 set the badge sprite, label text and label colour, with each RGB byte
        // divided by 255; any other type hides both. TypeSprite and TypeLabel must be assigned for
        // every call.
        if (type == 1)
        {
            TypeSprite.spriteName = "tub_blue";
            TypeLabel.text = CDataMgr.GetText(46016);
            TypeLabel.color = new Color(0x5E / 255.0f, 0x79 / 255.0f, 0xB2 / 255.0f);
            TypeLabel.gameObject.SetActive(true);
            TypeSprite.gameObject.SetActive(true);
        }
        else if (type == 2)
        {
            TypeSprite.spriteName = "tub_red";
            TypeLabel.text = CDataMgr.GetText(12011);
            TypeLabel.color = new Color(0xA1 / 255.0f, 0x9A / 255.0f, 0x88 / 255.0f);
            TypeLabel.gameObject.SetActive(true);
            TypeSprite.gameObject.SetActive(true);
        }
        else
        {
            TypeSprite.gameObject.SetActive(false);
            TypeLabel.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Nulling the array makes later InitStar and SetStar calls return early.
        sprites = null;
    }
}
