/// <summary>
/// Kinds of object the avatar tool edits.
/// </summary>
public enum DebugObjType
{
    ENUM_TYPE_NORMAL_OBJ = 0,
    ENUM_TYPE_CAMERA = 1,
}
