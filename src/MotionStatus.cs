/// <summary>
/// ActionControl states as the buffers compare them.
/// </summary>
public static class MotionStatus
{
    public const int MOTION_COMMON_ATTACK = ActionControl.STATE_ATTACK;
}
