/*
 * Drives the equipment-resolve panel: an equipment item placed via the client's PutResolveEquip
 * event or the open-data entry becomes the current item, and RefreshUI shows it with its gold cost
 * and the items it yields. The resolve button sends the item's id to the server, asking for extra
 * confirmation on high quality. The server's result event plays a fly-out animation, prints a
 * summary of the awards and clears the panel. m_Equip is the shared state that the event handlers,
 * button handlers and refresh read and reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

/// <summary>
/// 装备分解Controller
/// </summary>
public class EquipResolveFunctionUIController : MonoBehaviour
{
    public const int MaxResolveCount = 6;
    public EquipBaseItemCell ResolveCells;
    public List<EquipBaseItemCell> GetItemCells;
    public UILabel MoneyCostLabel;
    private EquipResolveItem m_ResolveItem;
    private CItem m_Equip;
    public static bool IsResolveUIOpen = false;
    /// <summary>
    /// Subscribes to the client singleton's resolve events and starts from an empty panel each time
    /// the UI is shown; the static flag lets other code see whether the panel is open.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Client>.Instance.PutResolveEquip += this.PutResolveEquip;
        Singleton<Client>.Instance.EquipResolveResult += this.EquipResolveResult;
        Singleton<Client>.Instance.CancleResolveEquip += this.CancleResolveEquip;
        this.ClearUI();
        IsResolveUIOpen = true;
    }

    /// <summary>
    /// Unsubscribes the same three handlers so the singleton stops calling into a disabled panel.
    /// </summary>
    private void OnDisable()
    {
        Singleton<Client>.Instance.PutResolveEquip -= this.PutResolveEquip;
        Singleton<Client>.Instance.EquipResolveResult -= this.EquipResolveResult;
        Singleton<Client>.Instance.CancleResolveEquip -= this.CancleResolveEquip;
        IsResolveUIOpen = false;
    }

    /// <summary>
    /// Clears only when the cancelled item is the one on display, so cancelling some other item
    /// leaves the panel unchanged.
    /// </summary>
    private void CancleResolveEquip(CItem equip)
    {
        if(m_Equip == equip)
        {
            m_Equip = null;
            ClearUI();
        }
    }

    private void OnCancleBtn()
    {
        // Passes the cancel request to parent objects; DontRequireReceiver keeps it from raising
        // an error if no parent handles CancleResove.
        this.SendMessageUpwards("CancleResove", SendMessageOptions.DontRequireReceiver);
    }

    private void SetUIOpenData(object para)
    {
        this.EquipSetUIOpenData(para);
    }

    private void EquipSetUIOpenData(object para)
    {
        // A null argument leaves the panel as it is; otherwise the argument is cast with as and
        // handed to PutResolveEquip.
        if(para != null)
        {
            CItem equip = para as CItem;
            this.PutResolveEquip(equip);
        }
    }

    private void EquipResolveResult(List<PBAward> resultList)
    {
        // Starts the animation before ClearUI empties the cells, since it copies their current
        // images.
        this.DoResolveEffect();
        string totalTishi = CDataMgr.GetText(10628);
        for(int i = 0; i < resultList.Count;i++)
        {
            var award = resultList[i];
            // Type 3 awards are shown as item id param1 times count param2, and type 2 as gold
            // times param1; other types are left out of the summary.
            if(award.type == 3)
            {
                int id = (int)award.param1;
                CItem item = new CItem(id,0);
                totalTishi += item.GetColorName();
                totalTishi += "*";
                totalTishi += award.param2.ToString();
                totalTishi += " ,";
            }
            if(award.type == 2)
            {
                totalTishi += ColorOperation.MakeGoldColor(CDataMgr.GetText(3004));
                totalTishi += "*";
                totalTishi += award.param1.ToString();
                totalTishi += " ,";
            }
        }
        // Drops the final character of the built string, the comma after the last award, before
        // showing it.
        Client.DoTishiCentre(0, totalTishi.Remove(totalTishi.Length - 1));
        this.ClearUI();   
    }

    //分解特效
    private void DoResolveEffect()
    {
        // Copies the resolved item's image and shrinks the copy to zero over 0.5 s, calling
        // FinishEffect on the copy itself when the tween ends.
        GameObject orgResolveImage = this.ResolveCells.GetComponentInChildren<UITexture>().gameObject;
        GameObject ResolveImage = NGUITools.AddChild(orgResolveImage.transform.parent.gameObject, orgResolveImage);
        ResolveImage.transform.localScale = orgResolveImage.transform.localScale;
        ResolveImage.AddComponent<MasterEffectControl>();
        TweenScale ResolveTs = TweenScale.Begin(ResolveImage, 0.5f, Vector3.zero);
        ResolveTs.method = UITweener.Method.Acceler;
        ResolveTs.eventReceiver = ResolveImage;
        ResolveTs.callWhenFinished = "FinishEffect";
        for(int i = 0;i < this.GetItemCells.Count;i ++)
        {
            // Cell 0 holds the gold icon, which is set as image data rather than as an item, so it
            // is always animated; from cell 1 on, the loop stops at the first empty cell.
            if(i!=0 && this.GetItemCells[i].GetItem() == null)
            {
                break;
            }
            GameObject orgImage = this.GetItemCells[i].GetComponentInChildren<UITexture>().gameObject;
            GameObject getImage = NGUITools.AddChild(orgImage.transform.parent.gameObject, orgImage);
            getImage.transform.localScale = orgImage.transform.localScale;
            getImage.AddComponent<MasterEffectControl>();
            // Copies fly to the bag button if it exists; otherwise they move 450 right and 150 up
            // locally, with z set to -35.
            GameObject bagBtn = GameObject.Find("BagBtn");
            if (bagBtn != null)
            {
                TweenWorldPosition tweenPosition = TweenWorldPosition.Begin(getImage, 0.5f, bagBtn.transform.position);
                tweenPosition.method = UITweener.Method.Acceler;
                tweenPosition.eventReceiver = getImage;
                tweenPosition.callWhenFinished = "FinishEffect";
            }
            else
            {
                Vector3 pos = getImage.transform.localPosition;
                pos.x += 450;
                pos.y += 150;
                pos.z = -35;
                TweenPosition tweenPosition = TweenPosition.Begin(getImage, 0.5f, pos);
                tweenPosition.method = UITweener.Method.Acceler;
                tweenPosition.eventReceiver = getImage;
                tweenPosition.callWhenFinished = "FinishEffect";
            }

            TweenRotation tr = TweenRotation.Begin(getImage, 0.25f, Quaternion.AngleAxis(180, Vector3.forward));
            tr.method = UITweener.Method.Acceler;
            tr.style = UITweener.Style.Loop;
        }
    }

    private void PutResolveEquip(CItem equip)
    {
        // Putting the same item again does nothing, so the cells are not rebuilt.
        if(m_Equip == equip)
        {
            return;
        }
        m_Equip = equip;
        RefreshUI();
    }

    private void RefreshUI()
    {
        m_ResolveItem = new EquipResolveItem(m_Equip);
        ResolveCells.SetItem(m_Equip);
        MoneyCostLabel.text = m_ResolveItem.GetResolveGetoldCountStr();
        List<ItemIdAndCount> itemIdAndCountList = m_ResolveItem.GetResolveItemList();
        // Cell 0 always shows the gold icon, taken from item function 502, and the gold amount
        // string.
        GetItemCells[0].GetComponentInChildren<ItemCellImageData>().SetImageData(CDataMgr.ItemFunction.GetData<string>(502, WDB_ItemFunction.GainIcon));
        GetItemCells[0].SetItemCountStr(m_ResolveItem.GetResolveGetoldCountStr());
        if (itemIdAndCountList.Count == 0)
        {
            for (var i = 1; i < GetItemCells.Count; i++)
            {
                GetItemCells[i].SetItem(null);
                GetItemCells[i].SetItemCountStr(string.Empty);
            }
        }
        else
        {
            for (var i = 1; i < GetItemCells.Count; i++)
            {
                // Cell i shows list entry i-1; for example, with two yield entries and six cells,
                // cells 1 and 2 are filled and cells 3 to 5 are emptied.
                if (i-1 < itemIdAndCountList.Count)
                {
                    GetItemCells[i].SetItem(new CItem(itemIdAndCountList[i-1].ItemId,0));
                    GetItemCells[i].SetItemCountStr(itemIdAndCountList[i-1].ItemCount.ToString());
                }
                else
                {
                    GetItemCells[i].SetItem(null);
                }
            }
        }
    }

    private void ClearUI()
    {
        for (var i = 0; i < 6; i++)
        {
            GetItemCells[i].SetItem(null);
        }
        ResolveCells.SetItem(null);
        // Resets the cost label to the fixed text 1000 and forgets the current item.
        MoneyCostLabel.text = "1000";
        m_Equip = null;
    }

    private void OnResolveBtn()
    {
        if(m_Equip == null)
        {
            Client.DoTishiCentreSimple(-202011);//请选择装备进行分解
            return;
        }
        // Qualities above 4 first show a notice naming the item; above 5, a second confirm box
        // must be accepted before sending. So quality 5 needs one step, quality 6 two, and quality
        // 4 or below sends at once.
        if(m_Equip.GetQuality() > 4)
        {
            string totalTishi = string.Format(CDataMgr.GetText(46534),m_Equip.GetColorName());
            MessageBox.JustShow(totalTishi,delegate
            {
                if(m_Equip.GetQuality() > 5)
                {
                    MessageBox box = new MessageBox();
                    box.Show(CDataMgr.GetText(45004), null, null,
                        delegate
                        {
                            List<long> equips = new List<long>();
                            equips.Add(m_Equip.m_lItemID);
                            CClientSendMessage.SendEquipResolve(equips);
                        },
                        CDataMgr.GetText(5),
                        CDataMgr.GetText(4));
                }
                else
                {
                    List<long> equips = new List<long>();
                    equips.Add(m_Equip.m_lItemID);
                    CClientSendMessage.SendEquipResolve(equips);
                }
            });
        }
        else
        {
            List<long> equips = new List<long>();
            equips.Add(m_Equip.m_lItemID);
            CClientSendMessage.SendEquipResolve(equips);
        }
    }
}
