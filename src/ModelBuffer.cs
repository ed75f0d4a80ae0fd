using UnityEngine;

/// <summary>
/// One buffer (Buffers table row, or a buffer sent by another client). Time is its length in
/// milliseconds and BeginTime the Time.time it started at.
/// </summary>
public class ModelBuffer : ModelBase
{
    public int Param_1;
    public int Param_2;
    public int Param_3;
    public int Param_4;
    public int Param_5;
    public string EffectIcon;

    public int Level = 1;
    public float Time;
    public float BeginTime;
    public bool IsFromServer;

    public bool IsBufferEnd
    {
        get { return (UnityEngine.Time.time - BeginTime) * 1000f >= Time; }
    }

    public void ParseBuffer(UsBuffer buffer)
    {
        Id = buffer.BufferId;
        Param_1 = buffer.Param1;
        Param_2 = buffer.Param2;
        Param_3 = buffer.Param3;
        Param_4 = buffer.Param4;
        Param_5 = buffer.Param5;
        Level = buffer.Level;
    }
}
