/// <summary>
/// Emitter record (Emitters table): up to two bullets, each with its creation rule.
/// </summary>
public class ModelEmitter : SkillModelBase
{
    public const int MaxEmitterCountInRange = 2;

    public int Bullet_Id_1;
    public int BulletCreate1;
    public int Bullet_Id_2;
    public int BulletCreate2;
}
