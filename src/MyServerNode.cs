/// <summary>
/// Plain holder of a gateway id, role summary strings and a SubServerNode.
/// </summary>
public class MyServerNode
{
    public int gatewayId = 0;
    public string maxRoleLevel = string.Empty;
    public string roleCount = string.Empty;
    public string roleName = string.Empty;
    public SubServerNode node = null;
}
