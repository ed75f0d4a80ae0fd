public class ServerNode
{
    public string name = string.Empty;
    //--- indexes into serverList, end excluded
    public int start = 0;
    public int end = 0;
}
