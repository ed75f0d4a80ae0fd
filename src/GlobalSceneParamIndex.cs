/// <summary>
/// Indexes of the scene parameters a scene button reads.
/// </summary>
public enum GlobalSceneParamIndex
{
    SceneType = 0,
}
