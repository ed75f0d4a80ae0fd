using UnityEngine;

/// <summary>
/// The arrow between two stages of the god weapon map (BarierArrow table row); State is 1 once
/// both stages are open.
/// </summary>
public class BarrierArrow
{
    public int ID;
    public int SceneID1;
    public int SceneID2;
    public Vector2 Arrow;
    public int X1sitz;
    public int Turn;
    public int State;
}
