/// <summary>
/// Monster AI record (MonsterAI table). AiEnforceCount and ProcessedEventCount are runtime counts.
/// </summary>
public class ModelMonsterAI : ModelBase
{
    /// <summary>
    /// An Event, Execution_Times or count of -1 means none, or no limit.
    /// </summary>
    public const int AI_DEFINE_TYPE_DEFAULT = -1;

    public int Type;
    public int Probability;
    public int Move;
    public float MinTime;
    public float MaxTime;
    public int AttackCount;
    public float ExCheckTime;
    public float RoundXOffset;
    public float RoundXDistance;
    public float RoundYDistance;
    public int Event = AI_DEFINE_TYPE_DEFAULT;
    public int Event_Probability;
    public int Event_Count = AI_DEFINE_TYPE_DEFAULT;
    public int Execution_Times = AI_DEFINE_TYPE_DEFAULT;

    public int AiEnforceCount;
    public int ProcessedEventCount;
}
