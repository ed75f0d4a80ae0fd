/*
 * Fills one login award cell from a table row and wires its buttons. SetData handles day indexes 0
 * to 6 from the LoginAward table and passes larger indexes to BuildVipContent, which reads the
 * Franchise row for the current VIP level. Both walk the row in groups of three columns (type,
 * value, count), skip groups whose type is -1, and fill the items slots in order. OnEnable refills
 * a cell that was already set, and OnDisable hides every slot so only the refilled ones show.
 */
using UnityEngine;

public class LoginAwardCell : MonoBehaviour
{
    public int m_BtnIndex;
    public UILabel dayLabel;
    public GameObject itemPrefab;
    public GameObject btnList;
    public GameObject ObtainBtn;
    public GameObject[] items;
    
    private int count;
    /// <summary>
    /// The slot at position count is placed at x = (width + offset) * count, so with 68 and 5 the
    /// third slot sits at 146.
    /// </summary>
    public int width = 68;
    public int offset = 5;
    bool inited;

    void OnEnable()
    {
        if(inited)
        {
            SetData();
        }
    }

    public void SetData()
    {
        int j = 0;
        inited = true;
        if (m_BtnIndex < 7)
        {
            count = 0;
            if (dayLabel != null )
            {
                // Day text is one-based: index 0 shows day 1.
                dayLabel.text = string.Format(CDataMgr.GetText(30036), m_BtnIndex + 1);
            }
            //CDataMgr.LoginAward 表内要有 m_BtnIndex + 1
            WDBSheetLine wSheet = CDataMgr.LoginAward.GetData(m_BtnIndex + 1);
            int n = wSheet.m_Line.Length;
            // Groups start at column 1; a row of length 7 gives groups at columns 1 and 4.
            for (int i = 1; i < n; i += 3)
            {
                int type = wSheet.GetData<int>(i);
                if (type != -1)
                {
                    // j and count rise together, once per group that is not skipped; the items
                    // array needs a slot for every such group.
                    GameObject go = items[j++];
                    go.SetActive(true);
                    go.transform.localPosition = new Vector3(((width + offset) * count), 0, 0);
                    UILabel l = go.GetComponentInChildren<UILabel>();
                    string param = string.Format("{0}", wSheet.GetData(i + 1));
                    // Item rewards show a CEquipItem with quality and the group's count column;
                    // other types show Helper.GetBagItemNum of the value, a type icon, and a
                    // tooltip on click.
                    if (type == (int)AwardType.AT_Item)
                    {
                        int type_id = int.Parse(param);
                        ItemCellData icd = go.GetComponent<ItemCellData>();
                        icd.SetItemData(new CEquipItem(type_id));
                        CItemData itemQuality = new CItemData();
                        itemQuality.Init(type_id);
                        icd.SetItemQuality(itemQuality);
                        string countText = string.Format("{0}", wSheet.GetData(i + 2));
                        l.text = string.Format("{0}", countText);
                        count++;
                    }
                    else
                    {
                        l.text = Helper.GetBagItemNum(int.Parse(param));
                        SetItemCell(type, go.GetComponentInChildren<ItemCellImageData>());
                        count++;
                        Button.SetDelegateToButton(go,
                            delegate()
                            {
                                MakeTips(go, param, type, i + 1);
                            });
                    }
                }
            }
            Button.SetDelegateToButton(ObtainBtn,
                delegate()
                {
                    // Claims the reward for day m_BtnIndex + 1 and tells the parent which cell was
                    // chosen; DontRequireReceiver avoids an error when the parent has no
                    // ChooseItem method.
                    CClientSendMessage.SendAwardLoginGain(m_BtnIndex + 1);
                    transform.parent.SendMessage("ChooseItem", m_BtnIndex, SendMessageOptions.DontRequireReceiver);
                });
        }
        else
        {
            BuildVipContent();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(false);
        }
    }

    void BuildVipContent()
    {
        int j = 0;
        count = 0;
        dayLabel.text = CDataMgr.GetText(EClientText.E_CT_3063);
        WDBSheetLine wSheet = CDataMgr.Franchise.GetData(Client.VipMgr.Vip.Level);
        int n = wSheet.m_Line.Length;
        // VIP rows start their groups at column 2 rather than column 1.
        for (int i = 2; i < n; i += 3)
        {
            int type = wSheet.GetData<int>(i);
            if (type != -1)
            {
                GameObject go = items[j++];
                go.SetActive(true);
                go.transform.localPosition = new Vector3(((width + offset) * count), 0, 0);
                UILabel l = go.GetComponentInChildren<UILabel>();
                string param = string.Format("{0}", wSheet.GetData(i + 1));
                if (type == (int)AwardType.AT_Item)
                {
                    int type_id = int.Parse(param);
                    ItemCellData icd = go.GetComponent<ItemCellData>();
                    icd.SetItemData(new CEquipItem(type_id));
                    CItemData itemQuality = new CItemData();
                    itemQuality.Init(type_id);
                    icd.SetItemQuality(itemQuality);
                    string countText = string.Format("{0}", wSheet.GetData(i + 2));
                    l.text = string.Format("{0}", countText);
                }
                else
                {
                    // Non-item values are shown through Helper.TransferNum, and that converted
                    // string is also what the tooltip receives.
                    param = Helper.TransferNum(int.Parse(param));
                    l.text = param;
                    SetItemCell(type, go.GetComponentInChildren<ItemCellImageData>());
                    Button.SetDelegateToButton(go,
                        delegate()
                        {
                            MakeTips(go, param, type, i + 1);
                        });
                }
                count++;
            }
        }
    }

    void MakeTips(GameObject go, string param, int type, int index)
    {
        string content = XMLContent.GetXmlContent(type, param);
        Client.DoLoginAwardToolTips(XMLContent.MakeXMLLast(content), go.transform.position, 0);
    }

    public void SetItemCell(int type, ItemCellImageData item)
    {
        item.SetImageData(Helper.GetAwardIcon((AwardType)type));
    }
}
