/*
 * Tracks the god weapons the player owns, taken from the server list, along with which one is
 * current. It turns the current weapon's socketed souls and the GodWeapon table into attribute
 * summaries, display text and hole positions. init adopts the list's soul_weapon list itself, so
 * later adds and removes change that same list. Lookups by weapon id scan the list and take the
 * first match. Table data is read by weapon id and, for numbered columns, by a column name built
 * at run time.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GodWeaponManager
{
    int m_curWeaponID;
    List<S2CGodWeapon> m_gwList = new List<S2CGodWeapon>();

    public GodWeaponManager()
    {

    }

    public void init(S2CGodWeaponList list)
    {
        m_gwList = list.soul_weapon;
    }

    public List<S2CGodWeapon> GWList
    {
        get 
        {
            return m_gwList;
        }
    }

    public int CurWeaponID
    {
        get { return m_curWeaponID; }
        set { m_curWeaponID = value; }
    }

    S2CGodWeapon GetGodWeaponByID(int weaponID)
    {
        foreach (S2CGodWeapon sgw in GWList)
        {
            if (sgw.weapon_id == weaponID)
            {
                return sgw;
            }
        }
        
        return null;
    }

    public bool isExistWeapon(int weaponID)
    {
        return GetGodWeaponByID(weaponID) != null;
    }


    /// <summary>
    /// The result is not full when the weapon isn't owned or its soul count differs from the
    /// table's HoleNum. When full, soulLowLv is the smallest soul value (4, 2 and 7 give 2), and
    /// that value selects the resonance rate. isSameSoul is set when all souls share one element.
    /// When every element differs, elementRate is DefaultAttrNum / 10000, so 1500 gives 0.15.
    /// </summary>
    public WeaponAttr GetCurWeaponAttribute()
    {
        WeaponAttr res;
        res = new WeaponAttr();
        int holeNum = CDataMgr.GodWeapon.GetData<int>(CurWeaponID, WDB_GodWeapon.HoleNum);
        S2CGodWeapon gw = GetGodWeaponByID(CurWeaponID);
        if (gw != null)
        {
            List<PBGodSoul> godSoulList = gw.god_soul;

            if (godSoulList.Count != holeNum)
            {
                res.isFull = false;
            }
            else
            {
                int minAttrBoost = 0;
                HashSet<int> simSoulSet = new HashSet<int>();
                foreach (PBGodSoul gs in godSoulList)
                {
                    // A running value of 0 counts as unset, so the next soul replaces it whatever
                    // its value.
                    if (minAttrBoost == 0 || gs.soul_value < minAttrBoost)
                    {
                        minAttrBoost = gs.soul_value;
                    }
                    simSoulSet.Add(gs.element);
                }

                res.elementRate = 0;
                res.isSameSoul = false;

                if (simSoulSet.Count == 1)
                {
                    res.isSameSoul = true;
                    foreach( int soulEle in simSoulSet)
                    {
                        res.soulElement = soulEle;
                    }
                }

                if (simSoulSet.Count == holeNum)
                {
                    res.elementRate = CDataMgr.GodWeapon.GetData<int>(m_curWeaponID, WDB_GodWeapon.DefaultAttrNum) / 10000f;
                }

                res.isFull = true;
                res.soulLowLv = minAttrBoost;
                res.gongmingRate = WDB_GodGongMing.GetGodAttr(m_curWeaponID, minAttrBoost);
            }

        }
        else
        {
            res.isSameSoul = false;
            res.isFull = false;
        }


        return res;
    }

    /// <summary>
    /// Column names come from the element, so element 2 reads Attr2 and AttrNum2; a missing column
    /// leaves 0. With attrNum 100 and multPlus 0.15 the bonus reads "+100 (+15)", rounded up.
    /// </summary>
    public string GetSameElementAttr(int element, float multPlus)
    {
        int index = 0;
        int attrType = 0;
        int attrNum = 0;

        if(CDataMgr.GodWeapon.GetFieldByName(
            string.Format("Attr{0:d}", element)
            , out index))
        {
            attrType = CDataMgr.GodWeapon.GetData<int>(CurWeaponID, index);
        }

        if( CDataMgr.GodWeapon.GetFieldByName(
            string.Format("AttrNum{0:d}", element)
            , out index))
        {
            attrNum = CDataMgr.GodWeapon.GetData<int>(CurWeaponID, index);

        }

        string buffsStr = string.Format(" {0} +{1:d} (+{2:d})"
            , CDataMgr.GetPublicEffectString(attrType)
            , attrNum
            , Mathf.CeilToInt( attrNum * multPlus));

        string eleName = CDataMgr.GodSoulElement.GetData<string>(element, WDB_GodSoulElement.Name);
        return string.Format("{0}{1}{2}"
            , eleName
            , CDataMgr.GetText(EClientText.E_CT_3127), buffsStr);


    }

    /// <summary>
    /// Replaces any held weapon with the same id, so ids stay unique; the new entry goes to the end
    /// of the list.
    /// </summary>
    public void AddGodWeapon(S2CGodWeapon gw)
    {
        S2CGodWeapon sgw = GetGodWeaponByID(gw.weapon_id);
        if (sgw != null)
        {
            m_gwList.Remove(sgw);
        }

        m_gwList.Add(gw);
    }

    /// <summary>
    /// Acts only when a weapon with that id is held: it removes it and calls AddGodWeapon, so gw
    /// takes its place at the end of the list.
    /// </summary>
    public void RemoveGodWeapon(S2CGodWeapon gw)
    {
        S2CGodWeapon sgw = GetGodWeaponByID(gw.weapon_id);
        if (sgw != null)
        {
            m_gwList.Remove(sgw);
            AddGodWeapon(gw);
        }
    }

    public Vector3[] GetPositionFromCurWeapon()
    {
        return GetPositionFromWeapon(m_curWeaponID);
    }
    
    /// <summary>
    /// Columns HolePos1 to HolePosN each hold "x:y"; an empty entry, or one without exactly two
    /// parts, leaves that slot at (0, 0, 0).
    /// </summary>
    public Vector3[] GetPositionFromWeapon(int weaponID)
    {
        int holeNum = CDataMgr.GodWeapon.GetData<int>(weaponID, WDB_GodWeapon.HoleNum);
        Vector3[] res = new Vector3[holeNum];


        for (int i = 0; i < holeNum; ++i)
        {
            int index = 0;
            CDataMgr.GodWeapon.GetFieldByName(string.Format("HolePos{0}", i+1), out index);
            string str = CDataMgr.GodWeapon.GetData<string>(weaponID, index);
            if (!string.IsNullOrEmpty(str))
            {
                string[] posStr = str.Split(':');
                if (posStr.Length == 2)
                {
                    int x = System.Convert.ToInt32(posStr[0]);
                    int y = System.Convert.ToInt32(posStr[1]);
                    res[i] = new Vector3(x, y, 0f);
                }

            }
        }

        return res;
    }

    public List<PBGodSoul> GetGodSoulFromCurWeapon()
    {
        return GetGodSoulFromWeapon(m_curWeaponID);

    }

    /// <summary>
    /// An unknown weapon gives a new empty list; otherwise the weapon's own list is returned, not a
    /// copy.
    /// </summary>
    public List<PBGodSoul> GetGodSoulFromWeapon(int weaponID)
    {
        S2CGodWeapon sgw = GetGodWeaponByID(weaponID);
        if(sgw == null){
            return new List<PBGodSoul>();
        }


        return sgw.god_soul;
    }

}
