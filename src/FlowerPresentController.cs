/*
 * Drives the panel for sending flowers to a chosen role. On enable it subscribes to client events
 * and builds the UI: the owned flower total, summed over every bag slot whose item function is
 * 515, and one card per row of the flower expend table. Clicking a card opens a confirmation box;
 * confirming sends a grant request for the stored target role if any flowers are owned, and
 * otherwise shows a notice. A present event closes the panel, and day-count events refresh the
 * daily received and presented counters against their limits.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;
public class FlowerPresentController : MonoBehaviour {
    public UILabel Lbl_GetNum;
    public UILabel Lbl_PresentNum;
    public UILabel Lbl_FlowerNum;
    public UILabel Lbl_Totle;

    public GameObject FlowerParent;

    /// <summary>
    /// Holds the cards created by SetFlowerCellList so the next build can destroy them.
    /// </summary>
    private List<GameObject> mCells = new List<GameObject>();

    void OnEnable()
    {
        Singleton<Client>.Instance.GetFlowerPresent += OnGetFlowerPresent;
        Singleton<Client>.Instance.DayCountUpdate += OnUpdateTimes;
        Singleton<Client>.Instance.PresentFlower += OnPresentFlower;
        Singleton<Client>.Instance.RefreshTotleFlower += OnRefreshTotleFlower;

        InitUI();
    }

    /// <summary>
    /// Removes each handler added in OnEnable, so a disabled panel receives no client events.
    /// </summary>
    void OnDisable()
    {
        Singleton<Client>.Instance.GetFlowerPresent -= OnGetFlowerPresent;
        Singleton<Client>.Instance.DayCountUpdate -= OnUpdateTimes;
        Singleton<Client>.Instance.PresentFlower -= OnPresentFlower;
        Singleton<Client>.Instance.RefreshTotleFlower -= OnRefreshTotleFlower;
    }

    void OnPresentFlower()
    {
        gameObject.SetActive(false);
    }

    void OnRefreshTotleFlower(int count)
    {
        // Writes the pushed total into Lbl_Totle, while SetFlowerLbl writes the bag total into
        // Lbl_FlowerNum; both use the same template.
        Lbl_Totle.text = string.Format(CDataMgr.GetText(7330), count);
    }

    void OnClose()
    {
        Client.DoOpenUI(null, "Friends");
    }

    void OnGetFlowerPresent(S2CGrantFlowerList data)
    {
        // A non-null list only triggers a bag recount; its items are not read here.
        if (data == null)
            return;

        SetFlowerLbl();
    }

    void OnUpdateTimes(DayCountEnum daycount)
    {
        UnityEngine.Debug.Log("OnUpdateTimes_daycount = " + daycount);
        if (daycount == DayCountEnum.FLOWER_PER_DAY_GET)
        {
            // Shows today's received count over the limit taken from row 1 of the flower number
            // table, or over 0 when that table is absent; e.g. 3/10.
            int receivedToday = Client.QueryDayCountByType(DayCountEnum.FLOWER_PER_DAY_GET);
            int receiveLimit = 0;
            if (CDataMgr.FlowerNum != null)
            {
                receiveLimit = CDataMgr.FlowerNum.GetData<int>(1, WDB_FlowerNum.AcceptNumber);
            }
            Lbl_GetNum.text = string.Format("[{0}]{1}{2}", "00ff00", receivedToday, "[-]") + "/" + receiveLimit.ToString();
        }
        if (daycount == DayCountEnum.FLOWER_PER_DAY_PRESENT)
        {
            int presentedToday = Client.QueryDayCountByType(DayCountEnum.FLOWER_PER_DAY_PRESENT);
            // Shows today's presented count over the level-based limit from
            // FlowerManager.GetGrantFlowerNumber.
            Lbl_PresentNum.text = string.Format("[{0}]{1}{2}", "00ff00", presentedToday, "[-]") + "/" + FlowerManager.GetGrantFlowerNumber().ToString();
        }
    }

    /// <summary>
    /// Uses the same level lookup as FlowerManager.GetGrantFlowerNumber: the grant number of the
    /// last reached row, with row 0 as fallback.
    /// </summary>
    int GetGrantFlowerNumber()
    {
        int count = CDataMgr.FlowerLevel.GetRecordCount();
        int clientLv = Client.ClientRole.level;
        int maxNum = CDataMgr.FlowerLevel.GetDataByNumber<int>(0, WDB_FlowerLevel.GrantNumber);
        for (int i = 0; i < count; i++)
        {
            int flowerLv = CDataMgr.FlowerLevel.GetDataByNumber<int>(i, WDB_FlowerLevel.FlowerLevel);
            int lvNum = CDataMgr.FlowerLevel.GetDataByNumber<int>(i, WDB_FlowerLevel.GrantNumber);
            if (clientLv >= flowerLv)
            {
                maxNum = lvNum;
            }
        }

        return maxNum;
    }

    void InitUI()
    {
        SetFlowerLbl();
        SetFlowerCellList();
    }

    void SetFlowerLbl()
    {
        Lbl_FlowerNum.text = string.Format(CDataMgr.GetText(7330), GetTotleFlower());
    }

    int GetTotleFlower()
    {
        int count = 0;
        CContainer bag = Client.Inventory.GetMainBag();
        // Sums quantities across every slot up to capacity and skips empty slots, so stacks split
        // across slots are added together.
        for (int i = 0; i < bag.GetCapability(); i++)
        {
            CItem item = bag.LookItem(i);
            if (item == null)
                continue;

            if (item.GetFunction() == 515)//花的功能id
            {
                count += item.m_nQuantity;
            }
        }

        return count;
    }

    void SetFlowerCellList()
    {
        if (CDataMgr.FlowerExpend != null)
        {
            // Cards are created each time InitUI runs; the previous set is removed first.
            GameObjectOperator.DestroyAll(mCells);
            // Builds one card per table row, placed left to right 305 units apart starting at
            // -306; e.g. row 2 sits at 304.
            for (int i = 0; i < CDataMgr.FlowerExpend.GetRecordCount(); i++)
            {
                WDBSheetLine line = CDataMgr.FlowerExpend.GetDataByNumber(i);
                if (line != null)
                {
                    int id = line.GetData<int>(WDB_FlowerExpend.ID);
                    int num = line.GetData<int>(WDB_FlowerExpend.Flower);
                    int costType = line.GetData<int>(WDB_FlowerExpend.MoneyType);
                    int cost = line.GetData<int>(WDB_FlowerExpend.Expend);
                    // Experience depends on the role's current level as well as on the option id.
                    int exp = WDB_FlowerExp.GetFlowerExp(Client.ClientRole.level, id, true);
                    string iconName = line.GetData<string>(WDB_FlowerExpend.Icon);

                    GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Flower/FlowerCell", typeof(GameObject));
                    if (prefab != null)
                    {
                        GameObject cell = NGUITools.AddChild(FlowerParent, prefab);
                        mCells.Add(cell);
                        cell.transform.localScale = Vector3.one;
                        cell.transform.localPosition = new Vector3(-306 + 305 * i, 0, 0);

                        FlowerCell fc = cell.GetComponent<FlowerCell>();
                        if (fc != null)
                        {
                            // The click callback captures fc and this controller, and receives
                            // back the same values that were passed to SetData.
                            fc.SetData(id, num, costType, cost, exp, iconName, delegate(int _type, int _num, int _costTP, int _costNum, int _exp)
                            {
                                MessageBox mb = new MessageBox();
                                // The cost text joins the number with the currency word from
                                // GetCostStr; a cost of zero or less switches to a template that
                                // has no cost.
                                string msg = string.Format(CDataMgr.GetText(7335), _costNum.ToString() + fc.GetCostStr(_costTP),
                                    Singleton<Client>.Instance.CurFlowerPresentName, _num, _exp);
                                if (_costNum <= 0)
                                {
                                    msg = string.Format(CDataMgr.GetText(7341), Singleton<Client>.Instance.CurFlowerPresentName, _num, _exp);
                                }
                                mb.Show(msg, gameObject,
                                    delegate()
                                    {
                                        // The bag is recounted when the box is confirmed, not when
                                        // the card was built.
                                        if (this.GetTotleFlower() > 0)
                                        {
                                            C2SSendFlower data = new C2SSendFlower();
                                            // The target is read from the client state that
                                            // FlowerMyMsgCell.OnPressentBtn writes, not from the
                                            // card.
                                            data.role_id_to = Singleton<Client>.Instance.CurFlowerPresentRole;
                                            data.type = _type;
                                            Client.NetWork.SendNetMessage<C2SSendFlower>(NetOpcodes_C2SEnum.C2S_FLOWER_GRANT, data);
                                        }
                                        else
                                        {
                                            Client.DoTishiCentre(0, CDataMgr.GetText(7336), 1);
                                        }
                                    }, null);
                            });
                        }
                    }
                }
            }
        }
    }
}
