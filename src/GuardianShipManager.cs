/*
 * Loads convoy scene geometry from two data tables into lists and points. Init must run before the
 * fields are read. It first sorts waypoint rows by way number into three paths or the red flag and
 * castle positions. It then reads spawn rows into BirthPoints. The lists are only appended, so a
 * second Init call duplicates every entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is a position plus a rotation around Z. For example, (10, 20, 90) gives pos (10, 20, 0) and
/// rotaion (0, 0, 90).
/// </summary>
public struct PosAndAngle
{
    public Vector3 pos;
    public Vector3 rotaion;

    public PosAndAngle(int posX, int posY, int lineAngle)
    {
        pos = new Vector3(posX, posY, 0);
        rotaion = new Vector3(0, 0, lineAngle);
    }

}

/// <summary>
/// This is a spawn position with z set to 0, together with the way number its row gave, stored
/// unchecked.
/// </summary>
public struct BirthPoint
{
    public Vector3 pos;
    public int wayNumber;    

    public BirthPoint(int posX, int posY, int number)
    {
        pos = new Vector3(posX, posY, 0);
        wayNumber = number;
    }
}

/** 运镖场景*/
public class GuardianShipManager {

    /// <summary>
    /// Only x and y are written from data, so z stays 0. With no matching row, the point stays at
    /// the origin.
    /// </summary>
    public Vector3 RedFlagPoint = Vector3.zero;
    public Vector3 CastlePoint = Vector3.zero;
    public List<PosAndAngle> PathZero = new List<PosAndAngle>();
    public List<PosAndAngle> PathOne = new List<PosAndAngle>();
    public List<PosAndAngle> PathTwo = new List<PosAndAngle>();
    public List<BirthPoint> BirthPoints = new List<BirthPoint>();

    public void  Init()
    {
        GetAnalyzeWayPoint();
        GetAllBirthPoint();
    }
   
    void GetAnalyzeWayPoint()
    {
        int RecordCount = CDataMgr.ConvoyWay.GetRecordCount();
        for (int iRow = 0; iRow < RecordCount; iRow++)
        {
            WDBSheetLine pLine = CDataMgr.ConvoyWay.GetDataByNumber(iRow);
            if (null != pLine)
            {
                int wayNum = pLine.GetData<int>(WDB_ConvoyWayField.WayNumber);
                int posX = pLine.GetData<int>(WDB_ConvoyWayField.PosX);
                int posY = pLine.GetData<int>(WDB_ConvoyWayField.PosY);
                int angle = pLine.GetData<int>(WDB_ConvoyWayField.LineAngle);
                // Within each path the points keep the table's row order. Rows whose way number
                // matches no case are skipped.
                switch ((ConvoyWayType)wayNum)
                {
                    case ConvoyWayType.CW_None:
                        {
                            PathZero.Add(new PosAndAngle(posX, posY, angle));
                        }
                        break;
                    case ConvoyWayType.CW_One:
                        {
                            PathOne.Add(new PosAndAngle(posX, posY, angle));
                        }
                        break;
                    case ConvoyWayType.CW_Two:
                        {
                            PathTwo.Add(new PosAndAngle(posX, posY, angle));
                        }
                        break;
                    case ConvoyWayType.CW_RedFlag:
                        {
                            // If several rows carry this type, the last one read wins.
                            RedFlagPoint.x = posX;
                            RedFlagPoint.y = posY;
                        }
                        break;
                    case ConvoyWayType.CW_Castle:
                        {
                            CastlePoint.x = posX;
                            CastlePoint.y = posY;
                        }
                        break;
                }
            }
        }
    }
    void GetAllBirthPoint()
    {
        int birthCount = CDataMgr.ConvoyBirth.GetRecordCount();
        for (int row = 0; row < birthCount; row++)
        {
            WDBSheetLine pLine = CDataMgr.ConvoyBirth.GetDataByNumber(row);
            // Rows that come back null are skipped, so BirthPoints can be shorter than birthCount.
            if (null != pLine)
            {
                int wayNum = pLine.GetData<int>(WDB_ConvoyBirthField.WayNumber);
                int posX = pLine.GetData<int>(WDB_ConvoyBirthField.PosX);
                int posY = pLine.GetData<int>(WDB_ConvoyBirthField.PosY);

                var point = new BirthPoint(posX, posY, wayNum);
                BirthPoints.Add(point);
            }
        }
    }
}
