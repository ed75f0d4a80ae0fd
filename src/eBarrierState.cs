/// <summary>
/// States of a god weapon stage: not open, the current one, passed.
/// </summary>
public enum eBarrierState
{
    none = 0,
    current = 1,
    finish = 2,
}
