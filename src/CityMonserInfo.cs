/// <summary>
/// Plain data for one city monster, read by its click and wander logic.
/// </summary>
public class CityMonserInfo
{
    public int ID;
    public string Name;
    public int Level;
    public int SceneID;
    public float Height;
    public int Walk_X;
    public int Walk_Y;
    public float Pos_X;
    public float Pos_Y;
}
