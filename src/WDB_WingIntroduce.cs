/*
 * Keeps the ID and Introduce column positions of CDataMgr.WingIntroduce, filled once by the static
 * constructor; the empty instance constructor adds no setup.
 */
using UnityEngine;

/// <summary>
/// 飞升介绍
/// </summary>
public class WDB_WingIntroduce : MonoBehaviour
{
    public static readonly int ID;
    public static readonly int Introduce;
    public WDB_WingIntroduce()
    {
    }
    static WDB_WingIntroduce()
    {
        WDBData data = CDataMgr.WingIntroduce;

        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Introduce", out Introduce);
        }
    }

}
