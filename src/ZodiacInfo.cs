/*
 * Plain data holders: ZodiacScene carries one scene's display and placement values, and
 * ZodiacPageConfig one battle page entry whose UnLock flag starts false.
 */
using UnityEngine;


public class ZodiacScene
{
    public string SceneName;
    public string HeadImg;
    public string Desc;
    public int ID;
    public int sceneId;
    public int PosX;
    public int PosY;
    public int BattleId;
    public float Zoom;
    public int OffsetX;
    public int OffsetY;
    public int Rotation;
}

public class ZodiacPageConfig
{
    public int battleId;
    public int index;
    public int needPower;
    public string battleName;
    public bool UnLock = false;
}
