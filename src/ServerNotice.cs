/// <summary>
/// Plain data for one notice: begin date, end date and content text, each starting empty.
/// </summary>
public class ServerNotice
{
    public string begin_date = string.Empty;
    public string end_date = string.Empty;
    public string content = string.Empty;
}
