/*
 * Wraps one row of the combine table and gives typed reads of its columns. It also checks
 * materials against the main bag of the client inventory. The material helpers take an index, look
 * up the required item id and count at that index, and compare the count with how many of that
 * item the bag holds. Each call reads the row and the bag again, so results follow the bag's
 * current contents.
 */
using UnityEngine;

public class OrangeCombineData
{

    WDBSheetLine m_RightLine;

    public OrangeCombineData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine
    {
        get { return m_RightLine; }
    }

    //获取合成道具id 
    public int GetComebineEquipId()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.ComebineEquipId);
    }
    //获取类型1.道具合成，2.升星合成，3.画魂
    public int GetType()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.Type);
    }

    //公式id
    public int GetFormulaID()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.FormulaID);
    }

    //公式数量
    public int GetFormulaNum()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.FormulaNum);
    }

    //升星所需id
    public int GetNeedEquipId()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.NeedEquipId);
    }

    //升星所需数量
    public int GetNeedEquipNum()
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.NeedEquipNum);
    }

    //需要道具id
    public int GetNeedItemID(int itemIndex)
    {
        // itemIndex selects an entry of the NeedItemID column array and must be within its bounds.
        // GetNeedItemNum uses the same index into the Num array, so the two arrays are read in
        // pairs.
        return m_RightLine.GetData<int>(COrangeCombineTableField.NeedItemID[itemIndex]);
    }

    //需要道具数量
    public int GetNeedItemNum(int itemIndex)
    {
        return m_RightLine.GetData<int>(COrangeCombineTableField.Num[itemIndex]);
    }

    //是否绑定
    public bool IsBinding()
    {
        int nIsbinding = m_RightLine.GetData<int>(COrangeCombineTableField.Binding);
        // Returns true only when the stored value is 0. Any other value gives false.
        return (nIsbinding == 0) ? true : false;
    }
    //装备等级
    public int GetEquipLv()
    {
        int nEquipLv = m_RightLine.GetData<int>(COrangeCombineTableField.EquiLv);
        return nEquipLv;
    }

    public string GetMaterialCountStr(int type, int materialIndex)
    {
        CContainer containter = Client.Inventory.GetMainBag();
        int nItemcount = containter.GetItemCountByItemId(GetNeedItemID(materialIndex));
        int nConectcount = GetNeedItemNum(materialIndex);
        // Formats "held/needed". Example: 3 held of 5 needed gives "3/5" in red, and 5 or more
        // held gives green.
        string strRet = nItemcount + "/" + nConectcount;
        if (nItemcount >= nConectcount)
        {
            return ColorOperation.MakeGreenColor(strRet);
        }
        return ColorOperation.MakeRedColor(strRet);
    }

    /// <summary>
    /// Uses the same test as the colored string: there is enough when the held count is at least
    /// the needed count.
    /// </summary>
    public bool IsMaterialEnough(int type, int materialIndex)
    {
        CContainer containter = Client.Inventory.GetMainBag();
        int nItemcount = containter.GetItemCountByItemId(GetNeedItemID(materialIndex));
        int nConectcount = GetNeedItemNum(materialIndex);
        if (nItemcount >= nConectcount)
        {
            return true;
        }
        return false;
    }

    public bool IsMaterialEnough(int materialIndex)
    {
        CContainer containter = Client.Inventory.GetMainBag();
        int nItemcount = containter.GetItemCountByItemId(GetNeedItemID(materialIndex));
        int nConectcount = GetNeedItemNum(materialIndex);
        return nItemcount >= nConectcount ? true : false;
    }
    
}
