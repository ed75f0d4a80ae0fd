/*
 * Companion whose clip paths come from an actor record rather than from its own sheet row. Its
 * LoadConfig replaces the base reflection: the row's Actor column gives an id into the Actor
 * table, and that row's Stand, Run and Action columns become this fairy's clip paths. The other
 * defaults match the pet class: fixed speed and offsets, m_MaxX 400 left of the range edge, and
 * depth without the extra offset.
 */
using UnityEngine;
using EasyMotion2D;

public class PlayerSoul : FairyControl {
    public PlayerSoul()
    {
        Color = "0";
        Alpha = 1f;
        Add_Speed = 200f;
        Speed = 249f;
        Dis_X = -100f;
        Dis_Y = 20f;
        Min_Time = 4;
        Max_Time = 8;
    }
    // Use this for initialization
    void Start()
    {
        Init(); 
    }

    public void Init()
    {
        base.Init();
        m_MaxX = m_Range.right - 400f; // 限制不超过
    }

    public override void LoadConfig(WDBData data, WDBSheetLine line)
    {
        int iKey = 0;
        // Without an Actor column nothing is set, positioned or colored. When the actor row is
        // missing, the clip paths keep their previous values but placement still runs.
        if (data.GetFieldByName("Actor", out iKey))
        {
            string avatar = string.Empty;
            int iActor = line.GetData<int>(iKey);
            WDBSheetLine actorLine = CDataMgr.Actor.GetData(iActor);
            if (actorLine != null)
            {
                if (CDataMgr.Actor.GetFieldByName("Stand", out iKey))
                {
                    avatar = actorLine.GetData<string>(iKey);
                    Stand = avatar;
                }
                if (CDataMgr.Actor.GetFieldByName("Run", out iKey))
                {
                    avatar = actorLine.GetData<string>(iKey);
                    Run = avatar;
                }
                if (CDataMgr.Actor.GetFieldByName("Action", out iKey))
                {
                    avatar = actorLine.GetData<string>(iKey);
                    Action = avatar;
                }
            } 
            if (m_CTargetAction != null)
            {
                transform.position = GetVStopPoint();
                FollowMove();
            }
            // Color is not read from the sheet here, so the constructor's "0" leaves the renderer
            // color unchanged unless Color was set elsewhere.
            SetColor(this.Color);
        }
    }

    public override void UpdateDepth()
    {
        if (m_sRender == null)
            m_sRender = GetComponent<SpriteRenderer>();

        if (m_sRender != null)
        {
            m_Range = LevelMgr.gMoveRange;
            DepthRangeDefine.UpdateMovableObjectDepth(m_sRender, m_Range);
        }
    }

    public override void LoadAllAsset()
    {
        base.LoadAllAsset();
        UpdateDepth();
    }
}
