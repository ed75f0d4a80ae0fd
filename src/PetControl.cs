/*
 * Companion with fixed defaults. Its Dis_X of -100 puts the stop point 100 units ahead of the
 * target's facing, its speed climbs at 200 per second to 249, and waits last 4 to 7 seconds.
 * m_MaxX sits 400 left of the range edge, and depth skips the base offset of 2.
 */
using UnityEngine;
using EasyMotion2D;

public class PetControl : FairyControl {

    public PetControl()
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
    void Start () {
        Init();
        
	}

    public void Init()
    {
        base.Init();
        m_MaxX = m_Range.right - 400f; // 限制不超过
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
