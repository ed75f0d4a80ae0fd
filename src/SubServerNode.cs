/// <summary>
/// Plain data for one selectable server entry: its number, id, name, address and two display flags,
/// all public fields.
/// </summary>
public class SubServerNode
{
    public int server_Num = 0;
    public int server_ID = 0;
    public string server_name = string.Empty;
    //--- "host:port"
    public string serverIp = string.Empty;
    //--- 0 new, 2 hot
    public int is_new = 0;
    //--- 0 recommended
    public int is_recom = 0;
}
