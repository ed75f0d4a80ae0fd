/// <summary>
/// Bullet creation record (BulletCreates table): how many bullets, where and at what angle they
/// start, how they move and where they look for targets.
/// </summary>
public class ModelBulletCreate : SkillModelBase
{
    public int Count;
    public float X_Dis;
    public float Y_Dis;
    public float Z_Dis;
    public float Angle;
    public float Angle_Reduce;
    public float Speed;
    public int Add_Speed;
    public int GenerateType;
    public float GenerateAreaHalfWidth;
    public float GenerateAreaHalfHeight;
    public int RandomSearchTargetAreaType;
    public int AdsorbAreaType;
    public float AdsorbSpeed;
}
