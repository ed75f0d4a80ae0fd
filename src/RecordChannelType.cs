/// <summary>
/// Voice chat record channels.
/// </summary>
public enum RecordChannelType
{
    NewRole = 1,
}
