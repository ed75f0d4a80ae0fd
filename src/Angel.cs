/*
 * Wraps one angel record that is loaded through the inherited database base class, and adds a
 * separate integer active flag. Init clears the flag and loads the record by id, and each getter
 * casts one field read from that record.
 */
using System.Security.Permissions;

public class Angel : DBProtoBase
{
    private int mbActive;

    public Angel()
    {   }

    public int Active
    {
        get
        {
            return mbActive;
        }
        set
        {
            mbActive = value;
        }
    }

    public bool Init(int id)
    {
        mbActive = 0;

        // The flag is cleared before loading, so it is zero even when InitDB returns false.
        return InitDB(id, CDataMgr.Angel);
    }

    public int GetID()
    {
        return (int)GetData(CAngelTableField.ID);
    }

    public string GetName()
    {
        return (string)GetData(CAngelTableField.Name);
    }

    public string GetActiveImage()
    {
        return (string)GetData(CAngelTableField.ActiveImage);
    }

    public string GetUnActiveImage()
    {
        return (string)GetData(CAngelTableField.UnActiveImage);
    }

    public int GetMoney()
    {
        return (int)GetData(CAngelTableField.Money);
    }
}
