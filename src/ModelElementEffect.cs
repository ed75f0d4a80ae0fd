/// <summary>
/// Element effect record (ElementEffect table): the hit effect and the buffer of an element.
/// </summary>
public class ModelElementEffect : ModelBase
{
    public int EffectId;
    public int UnderAttackDamEffectId;
    public int BuffID;
}
