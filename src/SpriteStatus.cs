/// <summary>
/// ActionControl states a wing follows.
/// </summary>
public enum SpriteStatus
{
    SS_STAND = ActionControl.STATE_STAND,
    SS_WALK = ActionControl.STATE_RUN,
    SS_RUN = ActionControl.STATE_BACKRUN,
}
