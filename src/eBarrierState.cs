/// <summary>
/// States of a god weapon stage (GWBattleManager.GetSceneState): not open, passed, the current one.
/// </summary>
public enum eBarrierState
{
    none = 0,
    finish = 1,
    current = 2,
}
