/// <summary>
/// Bullet record (Bullets table): its life and check times (seconds), the area it checks, its
/// effects, the damage it deals per level and the hit reactions it causes. Effect_Name is filled
/// from the effect when the bullet is first fired.
/// </summary>
public class ModelBullet : ModelBufferBase
{
    public int AttackType;
    public int TargetClass;
    public int Area_Id;
    public float Period;
    public float Stop_Time;
    public float Check_Time;
    public float End_Time;
    public int Check_Count;
    public int Check_Clear;
    public float Interval;
    public int Bullets_clear;
    public int Next;
    public int Effect_Id;
    public string Effect_Name;
    public int Effect_Show;
    public int End_Effect_Id;
    public int UA_Effect_Id;
    public int UA_Effect_Random;
    public int NormalDam;
    public int LvNormalDam;
    public int NormalDamNum;
    public int LvNormalDamNum;
    public int EleDam;
    public int LvEleDam;
    public int ElePre;
    public int LvElePre;
    public float PauseTime;
    public float ComboTime;
    public float WoundTime;
    public float HitTime;
    public float HitShake = 1f;
    public float DropShake = 1f;
    public int Is_FlyYSpeed;
    public float Random_Attack_Point;
    public string ScreenShake;
    public float ScreeShakeFscale = 1f;
}
