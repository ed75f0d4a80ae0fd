/// <summary>
/// Two integer group codes for scene objects, owner player 1 and foreign player 2.
/// </summary>
public class SceneObjGroup
{
    public const int E_SceneObjGroup_OwnerPlayer = 1;
    public const int E_SceneObjGroup_ForeignPlayer = 2;
}
