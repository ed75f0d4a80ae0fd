/// <summary>
/// Stage difficulties (the GameScene Difficulty column).
/// </summary>
public enum SceneDifficultyType
{
    SDT_GESHA = (int)GameScene.ESceneDifficulty.E_SD_Hero,
}
