/// <summary>
/// Actor kinds as the castle battle compares them.
/// </summary>
public static class LittleEnemy
{
    public const int LE_BOSS = SceneActorType.Boss;
}
