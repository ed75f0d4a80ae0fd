/// <summary>
/// NPC record (NPC table) as the dialog panel shows it.
/// </summary>
public class ModelNpc : ModelBase
{
    public string Image_2;
}
