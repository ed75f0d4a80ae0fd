/// <summary>
/// Effect record (Effects table): the clip, how long and how it is drawn, and where it sits on the
/// actor.
/// </summary>
public class ModelEffect : ModelBase
{
    public float Time;
    public int RenderMode;
    public string Colligation;
    public float X_Dis;
    public float Y_Dis;
    public int DepthType;
    public float Zoom = 1f;
    public string ChangeRGBA;
}
