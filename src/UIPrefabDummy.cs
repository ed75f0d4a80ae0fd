/*
 * Builds reward and tooltip markup, fills item cells with rewards, localizes labels and loads UI
 * prefabs. XMLContent turns an award type and a parameter string into "<Lable .../>" lines, and
 * MakeXMLLast wraps those lines in a root element. AwardItem walks a table row in triples of type,
 * parameter and extra, and fills a caller-owned array of cell GameObjects up to a maximum count.
 * The private adders need m_Items, index and itemCount to have been set first by AddItem or
 * AddCustomItem. The two localization components rewrite a UILabel's text from lookups, and the
 * two dummy components load a prefab from Resources on enable and parent it under themselves.
 */
using UnityEngine;
using System;
using System.Security;
using System.Security.Cryptography;

public class XMLContent
{
    /// <summary>
    /// The int is cast to AwardType. Every type except AT_Item gives one white size-20 label whose
    /// text is param followed directly by a looked-up text: type AT_Money with param "500" gives
    /// "500" plus the E_CT_3004 text. AT_Item goes through MakeItemXml. Any other value returns an
    /// empty string.
    /// </summary>
    public static string GetXmlContent(int type, string param)
    {
        string strResult = string.Empty;
        string strAwardContent = string.Empty;

        AwardType enumAward = (AwardType)type;

        switch (enumAward)
        {
            case AwardType.AT_EXP:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_3003);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Money:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_3004);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Item:
                {
                    strResult = MakeItemXml(param);
                }
                break;
            case AwardType.AT_Honour:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_3005);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_DragonStone:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_3006);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Diamond:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_7006);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Prestige:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_6005);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Tili:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_43);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            case AwardType.AT_Luck:
                {
                    strAwardContent = CDataMgr.GetText(EClientText.E_CT_7011);
                    strResult = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strAwardContent));
                }
                break;
            default:
                break;
        }

        return strResult;
    }

    /// <summary>
    /// The colour channels use the "f" format, which prints two decimals, so Color.white gives
    /// r="1.00". Each label ends with a newline, so concatenated labels sit one per line.
    /// </summary>
    public static string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
            fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    private static string MakeItemXml(string param)
    {
        string itemString = string.Empty;

        // Groups are split on ';' and each group on ','; only two-field groups are read. Each such
        // group adds one label holding its count and the item name.
        string[] strGroups = param.Split(new char[] { ';' });
        for (int i = 0; i < strGroups.Length; i++)
        {
            string[] strItems = strGroups[i].Split(new char[] { ',' });
            if (strItems.Length == 2)
            {
                // The id goes through Convert.ToInt32, so a non-numeric id throws
                // FormatException instead of being passed on.
                int itemId = Convert.ToInt32(strItems[0]);
                string itemName = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName);
                // The count comes first, then the name: "1001,5;1002,2" yields two labels, "5 "
                // plus the name of item 1001 and "2 " plus the name of item 1002.
                itemString += MakeXMLLable(Color.white, 20, string.Format("{0} {1}", strItems[1], itemName));
            }
        }

        return itemString;
    }

    /// <summary>
    /// Labels already end in a newline, so the closing root tag lands on its own line.
    /// </summary>
    public static string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }
}

/// <summary>
/// index is the next free slot in m_Items and itemCount is the number of cells filled; every path
/// that fills a cell advances both.
/// </summary>
public class AwardItem
{
    private int itemCount = 0;
    private int index = 0;

    private GameObject[] m_Items = null;

    /// <summary>
    /// With a null line nothing happens, and even the old m_Items binding is kept. Otherwise the
    /// counters reset and every cell is cleared before columns are read from startPos in steps of
    /// three: column i holds the award type, i+1 its parameter and i+2 an extra value that only
    /// AT_Item uses. With startPos 2 and 9 columns, triples start at 2, 5 and 8.
    /// </summary>
    public void AddItem(WDBSheetLine line, GameObject[] items, int startPos, int maxEquipItem = 3)
    {
        if (line != null)
        {
            itemCount = 0;
            index = 0;

            m_Items = items;
            ResetItems();

            int nColumns = line.m_Line.Length;
            if (nColumns > 0)
            {
                for (int i = startPos; i < nColumns; i += 3)
                {
                    object iType = line.GetData(i);
                    // A null type ends the row, so any triples after it are ignored.
                    if (iType == null)
                        break;

                    string strParam = string.Empty;
                    string strConent = string.Empty;

                    // Unboxing with (int) needs a boxed int; a type column stored as any other
                    // type throws InvalidCastException.
                    AwardType enumAward = (AwardType)(int)iType;

                    switch (enumAward)
                    {
                        case AwardType.AT_EXP:
                            {
                                strParam = line.GetData<string>(i + 1);
                                // The "d" specifier has no effect on a string argument, so the tip
                                // reads the parameter, a space, then the looked-up text.
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_3003));
                                // Each type takes its icon from its own RewardTypeIcon row, 0 to 7
                                // in the order of these cases. The parameter doubles as the count,
                                // which AddNormalItem parses as an int.
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(0, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Money:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_3004));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(1, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Item:
                            {
                                // String.Format turns a null cell into an empty string, so
                                // AddEquipItem always gets non-null strings here.
                                AddEquipItem(string.Format("{0}", line.GetData(i + 1)), string.Format("{0}", line.GetData(i + 2)), maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Honour:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_3005));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(2, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_DragonStone:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_3006));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(3, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Diamond:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_7006));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(4, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Prestige:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_6005));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(5, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Tili:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_43));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(6, 2), strParam, maxEquipItem);
                            }
                            break;
                        case AwardType.AT_Luck:
                            {
                                strParam = line.GetData<string>(i + 1);
                                strConent = string.Format("{0} {1:d}", strParam, CDataMgr.GetText(EClientText.E_CT_7011));
                                AddNormalItem(strConent, CDataMgr.RewardTypeIcon.GetDataByNumber<string>(7, 2), strParam, maxEquipItem);
                            }
                            break;
                        default:
                            break;
                    }//switch  (enumAward)
                }
            }// if ( nColumns > 0 )
        }//if ( line != null )
    }//AddItem

    /// <summary>
    /// Resets the counters and binds the array without calling ResetItems, so cells beyond the
    /// first keep whatever state they had before.
    /// </summary>
    public void AddCustomItem(GameObject[] items, string content, string icon, string count, int max = 3)
    {
        itemCount = 0;
        index = 0;
        m_Items = items;

        AddNormalItem(content, icon, count, max);
    }

    /// <summary>
    /// max must not exceed m_Items.Length, or the next slot index runs past the array. A count that
    /// is not an integer makes int.Parse throw.
    /// </summary>
    private void AddNormalItem(string param1, string icon, string count, int max = 3)
    {
        // Each added item counts toward max, together with earlier equip items.
        if (itemCount < max)
        {
            GameObject item = m_Items[index++];
            itemCount++;
            item.SetActive(true);

            UILabel itemNum = item.GetComponentInChildren<UILabel>();
            itemNum.text = Helper.GetBagItemNum(int.Parse(count));

            ItemCellImageData dataImage = item.GetComponentInChildren<ItemCellImageData>();
            dataImage.SetImageData(icon);

            // The closure captures this cell and its own text, so each button shows the tip for
            // its own reward.
            Button.SetDelegateToButton(item, () =>
            {
                MakeTips(item, string.Empty, param1);
            });
        }
    }

    /// <summary>
    /// param1 is a ";"-separated list of "id,count" pairs, read only when it is not "-1" and param2
    /// is not "0". param2 is a ","-separated list of LargesseScene row ids. For example, with max
    /// 3, itemCount 1 and param1 "2001,1;2002,3", both pairs are added and the method returns at
    /// itemCount 3.
    /// </summary>
    private void AddEquipItem(string param1, string param2, int max = 3)
    {
        if (itemCount < max)
        {
            if (!param1.Equals("-1") && !param2.Equals("0"))
            {
                string[] itemGroups = param1.Split(new char[] { ';' });
                for (int i = 0; i < itemGroups.Length; i++)
                {
                    string[] pairs = itemGroups[i].Split(new char[] { ',' });
                    if (pairs.Length == 2)
                    {
                        int itemId = Convert.ToInt32(pairs[0]);

                        string icon = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                        string itemName = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName);
                        string eFlour = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemDesc);

                        AddEquipItemCell(itemName, eFlour, icon, pairs[1], itemId);
                        itemCount++;
                        if (itemCount >= max)
                            return;
                    }
                }
            }

            // Reaching this point means itemCount is still below max, and RunInGroups adds at most
            // one cell, so itemCount never goes above max.
            if (!string.IsNullOrEmpty(param2) && !param2.Equals("-1") && !param2.Equals("0"))
            {
                string[] groups = param2.Split(new char[] { ',' });
                RunInGroups(groups);
            }
        }
    }

    /// <summary>
    /// Every id is checked, and each row whose column 2 equals the player's occupation overwrites
    /// the chosen item and count, so the last matching row wins. For ids "11,12,13" where 12 and 13
    /// match, only row 13's item is shown. No match, or a count of 0 or less, adds nothing.
    /// </summary>
    private void RunInGroups(string[] groups)
    {
        int count = 0;
        string icon = string.Empty;
        string itemName = string.Empty;
        string eFlour = string.Empty;
        int itemId = 0;
        foreach (string str in groups)
        {
            int group = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(str), 2);
            if (group == Client.ClientRole.occupation)
            {
                itemId = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(str), 5);
                itemName = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemName);
                icon = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
                eFlour = CDataMgr.Item.GetData<string>(itemId, CItemTableField.ItemDesc);
                count = CDataMgr.LargesseScene.GetData<int>(Convert.ToInt32(str), 6);
            }
        }
        if (count > 0)
        {
            AddEquipItemCell(itemName, eFlour, icon, count.ToString(), itemId);
            itemCount++;
        }
    }

    /// <summary>
    /// Takes the next slot without checking it against max or the array length; callers are the
    /// ones that advance itemCount. Unlike normal items, no button tip is attached here, and the
    /// count text is shown exactly as passed in.
    /// </summary>
    private void AddEquipItemCell(string name, string desc, string icon, string param, int itemId)
    {
        GameObject item = m_Items[index++];
        item.SetActive(true);

        ItemCellData itemCellData = item.GetComponent<ItemCellData>();
        itemCellData.IsShowEquipInfo = false;
        
        CItem citem = new CItem(itemId,0);
        // An item whose GetFunction returns 20 is wrapped as a CEquipItem; every other item is set
        // as the plain CItem.
        if (citem.GetFunction() == 20)
        {
            itemCellData.SetItemData(new CEquipItem(itemId));
        }
        else
        {
            itemCellData.SetItemData(citem);
        }

        CItemData itemData = new CItemData();
        itemData.Init(itemId);
        itemCellData.SetItemQuality(itemData);

        UILabel itemNum = item.GetComponentInChildren<UILabel>();
        itemNum.text = param;

        ItemCellImageData itemIcon = item.GetComponentInChildren<ItemCellImageData>();
        itemIcon.SetImageData(icon);
    }

    /// <summary>
    /// AddNormalItem passes an empty param, so its tips hold an empty yellow line followed by the
    /// reward text in white. The tip is placed at the cell's world position.
    /// </summary>
    private void MakeTips(GameObject go, string param, string param1)
    {
        string newLable = MakeXMLLable(Color.yellow, 20, param);
        newLable += MakeXMLLable(Color.white, 20, param1);

        Client.DoLoginAwardToolTips(XMLContent.MakeXMLLast(newLable), go.transform.position);
    }

    /// <summary>
    /// Produces exactly the same markup as XMLContent.MakeXMLLable.
    /// </summary>
    private string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
            fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
    }

    /// <summary>
    /// Every cell must carry an ItemCellData. Removing the button delegate keeps a reused cell from
    /// showing the tip of an earlier reward.
    /// </summary>
    private void ResetItems()
    {
        for (int i = 0; i < m_Items.Length; i++)
        {
            Button.RemoveDelegateToButton(m_Items[i]);

            ItemCellData itemData = m_Items[i].GetComponent<ItemCellData>();
            itemData.SetItemData(null);
            m_Items[i].SetActive(false);
        }
    }
}

/// <summary>
/// Unity calls OnEnable before Start, so on first activation OnEnable only subscribes and Start
/// performs the first translation. Later enables retranslate right away, and the listener
/// retranslates whenever it fires.
/// </summary>
public class InnerLocalizationText : MonoBehaviour
{
    private bool mIsInit;

    public string innerTextKey = string.Empty;

    void Start()
    {
        mIsInit = true;
        OnInnerLocalization();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only active labels react to the
        // listener.
        Singleton<InnerLocalization>.Instance.innerLocalizionListenner += OnInnerLocalization;

        if (mIsInit)
        {
            OnInnerLocalization();
        }
    }

    void OnDisable()
    {
        Singleton<InnerLocalization>.Instance.innerLocalizionListenner -= OnInnerLocalization;
    }

    void OnInnerLocalization()
    {
        UILabel label = GetComponent<UILabel>();
        // The key is taken from the label's initial text only once, because after that
        // innerTextKey is no longer empty and later label text is never used as a key.
        if (string.IsNullOrEmpty(innerTextKey) && label != null)
        {
            innerTextKey = label.text;
        }

        string localStr = Singleton<InnerLocalization>.Instance.GetLocalizationText(innerTextKey);
        // A null lookup leaves the label's current text in place.
        if (localStr != null && label != null)
        {
            label.text = localStr;
        }
    }
}

/// <summary>
/// Each enable rebuilds the text from LabelIds, so text set through SetText(string) lasts only
/// until the next enable.
/// </summary>
public class MutileLocalizationLabelText : MonoBehaviour
{
    public int[] LabelIds = null;

    void OnEnable()
    {
        SetText(LabelIds);
    }

    /// <summary>
    /// The parameter hides the field of the same name. Texts are joined in order with no separator,
    /// so ids {10,11} give GetText(10) followed by GetText(11). A null array throws only when a
    /// UILabel is present.
    /// </summary>
    public void SetText(int[] LabelIds)
    {
        UILabel para = gameObject.GetComponent<UILabel>();
        if (para != null)
        {
            string text = string.Empty;
            for (int i = 0; i < LabelIds.Length; i++)
            {
                text += CDataMgr.GetText(LabelIds[i]);
            }

            para.text = text;
        }
    }

    public void SetText(string content)
    {
        UILabel label = gameObject.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = content;
        }
    }
}

/// <summary>
/// Stands in a screen for a UI prefab (WidgetName under Prefab/UI/) that is made under it when it
/// is first shown or opened.
/// </summary>
public class UIPrefabDummy : MonoBehaviour
{
    public string WidgetName;
    public Vector3 Position = Vector3.zero;

    private GameObject mWidget;

    /// <summary>
    /// Paths are relative to a Resources folder: "Shop" becomes "Prefab/UI/Shop".
    /// </summary>
    public static string GetUIPrefabPath(string name)
    {
        return "Prefab/UI/" + name;
    }

    public static string GetNewUIPrefabPath(string name)
    {
        return "NewUI/NewUIPrefabs/" + name;
    }

    void OnEnable()
    {
        InitPrefab();
    }

    /// <summary>
    /// The prefab is created at most once per dummy and kept while the dummy is disabled. An empty
    /// WidgetName leaves mWidget null.
    /// </summary>
    private void InitPrefab()
    {
        if (mWidget != null || string.IsNullOrEmpty(WidgetName))
        {
            return;
        }

        GameObject widgetPrefab = Resources.Load(GetUIPrefabPath(WidgetName), typeof(GameObject)) as GameObject;
        mWidget = NGUITools.AddChildNotLoseScale(gameObject, widgetPrefab);
        mWidget.transform.localPosition = Position;
    }

    /// <summary>
    /// Shows the screen and hands its T to onOpen.
    /// </summary>
    public void Open<T>(Action<T> onOpen) where T : Component
    {
        gameObject.SetActive(true);
        // Activating an inactive object already runs OnEnable; this call covers a dummy that was
        // already active, where SetActive raises no OnEnable.
        InitPrefab();
        if (mWidget == null)
        {
            return;
        }
        mWidget.SetActive(true);
        if (onOpen != null)
        {
            // GetComponent looks only at the widget's root object, so onOpen receives null when T
            // sits on a child.
            onOpen(mWidget.GetComponent<T>());
        }
    }

    public void OpenNPC<T>(Action<T> onOpen) where T : Component
    {
        Open<T>(onOpen);
    }
}

/// <summary>
/// Unlike UIPrefabDummy, this loads from the NewUI path and parents with AddChild.
/// </summary>
public class NewUIPrefabDummy : MonoBehaviour
{   
    public bool DestroyWhenDisable = true;
    public string WidgetName;
    public Vector3 Position = Vector3.zero; 

    private GameObject mWidget;

    void OnEnable()
    {
        InitPrefab();
    }

    /// <summary>
    /// With DestroyWhenDisable on, each disable destroys the instance, and once Unity reports it as
    /// null a later enable loads a new copy.
    /// </summary>
    void OnDisable()
    {   
        if (mWidget != null && DestroyWhenDisable)
        {
            GameObject.Destroy(mWidget);
        }
    }

    private void InitPrefab()
    {
        if (mWidget != null || string.IsNullOrEmpty(WidgetName))
        {
            return;
        }
        
        GameObject widgetPrefab = Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(WidgetName), typeof(GameObject)) as GameObject;
        mWidget = NGUITools.AddChild(gameObject, widgetPrefab);
        mWidget.transform.localPosition = Position;
    }
}
