/// <summary>
/// Kinds of scene character: actor types (the SceneActorType numbers), groups, and how a
/// character takes a hit (the monster table's Under_* columns).
/// </summary>
public class ECharaterType
{
    public enum EnumCharaterType
    {
        ET_HERO = SceneActorType.Player,
        ET_MOB = SceneActorType.CommonMonster,
        ET_BOSS = SceneActorType.Boss,
        ET_CLONEMAN = SceneActorType.CloneMan,
        ET_STARS = 9,
        ET_BOOM_STARS = 10,
    }

    public enum EnumCharaterGroup
    {
        Passer_by = 0,
        Demon = SceneGroupType.EnemyGroup,
        Angle = SceneGroupType.FriendGroup,
    }

    public enum EnumCharacterUnderAttackType
    {
        Dot = 1,
        Sluggish = 2,
        NoFly = 3,
        BaTi = 4,
    }

    public enum EnumCharacterUnderAttackChangeDir
    {
        NO_CHANGE_DIR = 1,
    }

    public enum EnumCharacterUnderAttackMove
    {
        NO_MOVE = 1,
    }

    public enum EnumCharacterInjureType
    {
        ET_PHYSICZ_INJURE = EAttackType.E_PHYSICS,
    }

    // Indexes of ActionControl's hit shake curves.
    public enum EnumCharaterHitShakeType
    {
        UnderAttack = 0,
        Flying = 1,
    }
}
