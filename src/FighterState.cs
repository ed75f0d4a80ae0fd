/// <summary>
/// ActionControl states as the player control compares them.
/// </summary>
public enum FighterState
{
    Watting = ActionControl.STATE_SCENE_PLAY,
}
