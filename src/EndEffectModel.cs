using UnityEngine;

/// <summary>
/// 绑定在角色身上的最终特效,被特殊技能处理理掉得
/// </summary>
public class EndEffectModel
{
    /// <summary>
    /// 特效控制器
    /// </summary>
    public EffectControl CEffect;

    /// <summary>
    /// 起始时间
    /// </summary>
    public float BeginTime;

    /// <summary>
    /// 运行时间
    /// </summary>
    public float RunTime;

    /// <summary>
    /// 方向
    /// </summary>
    public int Dir;

    /// <summary>
    /// 数据
    /// </summary>
    public ModelEffect Data;
}
