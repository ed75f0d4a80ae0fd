public class ServerPreserve
{
    public string begin_date = string.Empty;
    public string end_date = string.Empty;
    //--- "all", or server numbers and ranges such as "3,10-12"
    public string flag = string.Empty;
    public string content = string.Empty;
}
