/// <summary>
/// A slot of the bag a chat line's item is chosen from.
/// </summary>
public class ChatShowBagItemCell : EquipBaseItemCell
{
}
