/*
 * Picks which monster a castle group spawns next: SetMonsterList parses "id,weight;id,weight" into
 * MonsterList sorted by ascending weight, GetBrushMonsterID returns MustMonsterID until
 * MaxMustCount spawns are counted and then draws by weight, and ReSet restarts that count.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ModelCastleMonsterGroup
{
    public int GroupID;
    public int MustMonsterID;
    public int MaxMustCount;
    public int CurrBrushCount;
    public List<St_CastleMoster> MonsterList = new List<St_CastleMoster>();

    public void SetMonsterList(string str)
    {
        // Null or empty input returns early and keeps the previous list.
        if (string.IsNullOrEmpty(str))
            return;

        MonsterList.Clear();
        string[] strMonsterArr = str.Split(';');

        if (strMonsterArr != null && strMonsterArr.Length > 0)
        {
            for (int i = 0; i < strMonsterArr.Length; i++)
            {
                string[] strArray = strMonsterArr[i].Split(',');
                // Entries without exactly two comma parts are skipped.
                if (strArray != null && strArray.Length == 2)
                {
                    St_CastleMoster monster = new St_CastleMoster();
                    monster.MonsterID = int.Parse(strArray[0]);
                    monster.Probility = int.Parse(strArray[1]);

                    MonsterList.Add(monster);
                }
            }
        }

        //概率排序
        if (MonsterList.Count > 0)
        {
            MonsterList.Sort(delegate(St_CastleMoster p0, St_CastleMoster p1)
            {
                return p0.Probility.CompareTo(p1.Probility);
            });
        }
    }

    public int GetBrushMonsterID()
    {
        if (CurrBrushCount < MaxMustCount)
        {
            CurrBrushCount++;
            return MustMonsterID;
        }

        int allprobility = 0;
        for (int i = 0; i < MonsterList.Count; i++)
        {
            allprobility += MonsterList[i].Probility;
        }

        // Draws 1 to total inclusive and returns the first monster whose running sum reaches it.
        // Example: weights 10,30 total 40; a draw of 25 picks the second. An empty list or zero
        // total returns -1.
        int randomindex = Random.Range(1, allprobility + 1);
        int tempindex = 0;
        for (int i = 0; i < MonsterList.Count; i++)
        {
            tempindex += MonsterList[i].Probility;
            if (randomindex <= tempindex)
            {
                return MonsterList[i].MonsterID;
            }
        }

        return -1;
    }

    public void ReSet()
    {
        CurrBrushCount = 0;
    }
}
