/// <summary>
/// Plain data holder for an activity type's id, name and show value.
/// </summary>
public class ActivityType
{
	public int typeID;

	public string typeName;

	public int Show;

	public ActivityType()
	{
	}
}
