/*
 * Wraps one row of the constellation table and reads its fields by column key through GetData.
 * Most fields are returned as stored. Hole positions are parsed from "x,y" strings, and
 * GetAllCellCount counts only the holes whose position is not zero. IsFitRedRuneOpenCondition
 * combines this row's data with the rune slots and red rune data held by Client.RuneMgr to decide
 * whether the red rune can be opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class ConstellationData
{
    private WDBSheetLine m_RightLine;

    /// <summary>
    /// The row is kept as given, and every getter reads it again on each call.
    /// </summary>
    public ConstellationData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine
    {
        get
        {
            return m_RightLine;
        }
    }

    public int GetId()
    {
        int oreder = m_RightLine.GetData<int>(WDB_Constellation.ID);
        return oreder;
    }

    public string GetName()
    {
        string name = m_RightLine.GetData<string>(WDB_Constellation.Name);
        return name;
    }

    public string GetDesc()
    {
        string dec = m_RightLine.GetData<string>(WDB_Constellation.Desc);
        return dec;
    }

    public string GetPrefab()
    {
        string prefab = m_RightLine.GetData<string>(WDB_Constellation.Prefab);
        return prefab;
    }

    public string GetShow()
    {
        string show = m_RightLine.GetData<string>(WDB_Constellation.Show);
        return show;

    }

    public int GetHoleNum()
    {
        int cellnum = m_RightLine.GetData<int>(WDB_Constellation.HoleNum);

        return cellnum;
    }

    /// <summary>
    /// Any non-zero value in the Open column counts as open, so 2 or -1 also return true.
    /// </summary>
    public bool IsOpen()
    {
        int open = m_RightLine.GetData<int>(WDB_Constellation.Open);
        if (open == 0)
            return false;
        return true;
    }

    /// <summary>
    /// A hole whose parsed position is (0,0) is treated as absent, the same as a cell that could
    /// not be parsed. For example, positions (3,5), (0,0) and (1,2) give a count of 2.
    /// </summary>
    public int GetAllCellCount()
    {
        Vector3[] holePositions = GetHolePos();
        int count = 0;
        foreach (Vector3 a in holePositions)
        {
            if (a == Vector3.zero)
                continue;
            count = count + 1;

        }
        return count;
    }


    
    /// <summary>
    /// Returns one entry per HolePos column. A cell such as "3,5" becomes (3,5,0), while a cell
    /// without a comma becomes Vector3.zero. int.Parse throws if either of the first two parts is
    /// not an integer.
    /// </summary>
    public Vector3[] GetHolePos()
    {
        Vector3[] vecarray=new Vector3[WDB_Constellation.HolePos.Length];
        for (int i = 0; i < vecarray.Length; i++)
        {
            string[] pos = m_RightLine.GetData<string>(WDB_Constellation.HolePos[i]).Split (','); 
            if(pos.Length>=2)
            {
                vecarray[i]=new Vector3(int.Parse(pos[0]),int.Parse(pos[1]),0);
            }
            else
            {
                vecarray[i]=Vector3.zero;
            }
        }

        return vecarray;
    }

    public int[] GetHoleType()
    {
        int[] holetype = new int[WDB_Constellation.HoleType.Length];
       
        for (int i = 0; i < holetype.Length; i++ )
        {
            holetype[i] = m_RightLine.GetData<int>(WDB_Constellation.HoleType[i]);
        }
        

        return holetype;

    }

    public int GetBattleId()
    {
        int battleId = m_RightLine.GetData<int>(WDB_Constellation.BattleID);
        return battleId;
    }

    /// <summary>
    /// Only the exact value 1 enables it, unlike IsOpen, which accepts any non-zero value.
    /// </summary>
    public bool IsOpenRedRune
    {
        get
        {
            return m_RightLine.GetData<int>(WDB_Constellation.Redrune) == 1;
        }
    }

    public bool IsConHaveOpenRedRune
    {
        get
        {
            return Client.RuneMgr.RedRuneDataMap.ContainsKey(GetId());
        }
    }

    /// <summary>
    /// This is true only when the table flag is set, the equipped rune list is not empty and has
    /// exactly as many entries as there are non-zero holes, and every rune has quality 6 or more
    /// and at least three star values, each 5 or more.
    /// </summary>
    public bool IsFitRedRuneOpenCondition
    {
        get
        {
            if (!IsOpenRedRune)
                return false;
            List<PBRuneSlot> runes = null;
            Client.RuneMgr.RuneDataMap.TryGetValue(GetId(), out runes); 
            if (runes == null || runes.Count == 0)
                return false;
            var allCell = GetAllCellCount();
            if (runes.Count != allCell)
                return false;
            for (int i = 0; i < runes.Count; i++)
            {
                CItem rune = new CItem(runes[i].rune_id, 0);
                if (rune.GetQuality() < 6)
                {
                    return false;
                }
                // The loop index is passed as the slot position, so runes[i] is taken to sit in
                // hole i.
                List<int> starNums = Client.RuneMgr.GetEquipRuneStarNum(rune, GetId(), i);
                if (starNums.Count < 3)
                {
                    return false;
                }
                foreach (var starNum in starNums)
                {
                    if (starNum < 5)
                    {
                        return false;
                    }
                }
 
            }
            return true;
        }
    }
    // 战斗名
    public string GetBattleName()
    {
        int battleId = m_RightLine.GetData<int>(WDB_Constellation.BattleID);
        return CDataMgr.Battle.GetData<string>(battleId, WDB_BattleField.Name);
    }
}
