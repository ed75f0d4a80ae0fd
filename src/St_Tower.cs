public class St_Tower
{
    public int Id; //塔楼ID
    public string Name; //塔楼名称
    public string NameX;
    public int UnLockLevel; //解锁玩家等级
    public string Icon_UnActive; //没解锁图标
    public string Icon_Active; //解锁图标
    public int Pos_X;  //位置：X
    public int Pos_Y;  //位置：Y
    /// <summary>
    /// TowerManager.Init does not set this, so it starts false.
    /// </summary>
    public bool bPass; //是否解锁
}
