/// <summary>
/// ActionControl states as the common attack checks them.
/// </summary>
public enum ACTION_STATUS
{
    ACT_ATTACK_N = ActionControl.STATE_ATTACK,
    ACT_DEAD = ActionControl.STATE_DEAD,
    STATUS_DEAD = ActionControl.STATE_DEAD,
    STATUS_RESET = ActionControl.STATE_SCENE_PLAY,
    STATUS_DASH = ActionControl.STATE_DROPMOVE,
}
