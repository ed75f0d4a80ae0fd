/*
 * Scene configuration rows loaded as plain fields. ModelGameScene only holds values.
 * ModelSceneMonster turns its '*'-separated id string into a list of positive ints on first access
 * and hands them out one after another through GetId. Every public entry point calls
 * CheckIdChanged first, so the list is rebuilt and the cursor reset whenever id differs from the
 * string last parsed.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class ModelGameScene : ModelBase
{
    public int SceneID;
    public string SceneName;
    public int CostTili;
    public int UnLockLevel;
    public int UnLockladder;
    public string Icon;
    public int Drop;
    public int WinType_1;
    public string Win_1_1;
    public int Win_1_2;
    public int WinType_2;
    public string Win_2_1;
    public int Win_2_2;
    public int WinType_3;
    public string Win_3_1;
    public int Win_3_2;
    public int Item_1;
    public int MinNum_1;
    public int Item_2;
    public int MinNum_2;
    public int Item_3;
    public int MinNum_3;
}

public class ModelSceneMonster : ModelBase
{
    public string type;
    public int num;
    public int dialog;
    public string id;
    public int location;
    public int row_count;
    public int column_count;
    public int enter_scene;
    public int dis;
    public int out_scene;
    public int next_scene;

    private int mIdIndex;
    private List<int> mIdList = new List<int>();
    private string mLastIdStr = string.Empty;

    /// <summary>
    /// Returns the id at the cursor and then advances it, wrapping to the start once it runs past
    /// the end. For example, "3*5" yields 3, 5, 3 and so on; an empty list yields 0.
    /// </summary>
    public int GetId()
    {
        CheckIdChanged();
        if (mIdList.Count > 0)
        {
            if(mIdIndex < 0 || mIdIndex >= mIdList.Count)
            {
                mIdIndex = 0;
            }
            return mIdList[mIdIndex++];
        }
        return 0;
    }

    /// <summary>
    /// Moves the cursor to the first entry equal to id, so the next GetId returns that entry. If id
    /// is absent, the cursor ends at Count and GetId wraps it to 0. Lists of zero or one entries
    /// keep it at 0.
    /// </summary>
    public void UpdateIdIndex(int id)
    {
        CheckIdChanged();
        mIdIndex = 0;
        if (mIdList != null && mIdList.Count > 1)
        {
            foreach (int item in mIdList)
            {
                if (item == id)
                {
                    break;
                }
                mIdIndex++;
            }
        }
    }

    /// <summary>
    /// Returns the live list, so changes made through it affect GetId.
    /// </summary>
    public List<int> IdList
    {
        get
        {
            CheckIdChanged();
            return mIdList;
        }
    }

    public void DestoryAll()
    {
        mIdList.Clear();
    }

    private void ParseIds()
    {
        if (!string.IsNullOrEmpty(id))
        {
            string[] idlist = id.Split('*');
            if (idlist.Length > 0)
            {
                mIdList.Clear();
                for (int index = 0; index < idlist.Length; index++)
                {
                    string str = idlist[index];
                    int tmpId;
                    // Empty, non-numeric and non-positive pieces are dropped, so "3**x*-1*5" gives
                    // [3, 5].
                    if (!string.IsNullOrEmpty(str) && int.TryParse(str, out tmpId) && tmpId > 0)
                    {
                        mIdList.Add(tmpId);
                    }
                }
            }
        }
    }

    private void CheckIdChanged()
    {
        // If id becomes null or empty, the list is cleared and stays empty.
        if (id != mLastIdStr)
        {
            mIdIndex = 0;
            DestoryAll();
            ParseIds();
            mLastIdStr = id;
        }
    }
}
