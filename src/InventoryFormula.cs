/// <summary>
/// Packs a bag number above the low 12 bits of an int and the in-bag slot into those 12 bits, and
/// unpacks both; bag 4, slot 5 gives 16389.
/// </summary>
public class InventoryFormula {
	public InventoryFormula() {} 
	public const int BAG_GODPOWER = 4;
	public static int MakeSlot (int bag, int bagSlot) {
		return (bag << 12) | bagSlot;
	}
	public static int GetBag(int slot) {
		return slot >> 12;
	}
	public static int GetBagSlot(int slot) {
		return slot & 4095;
	}

	/// <summary>
	/// A stack of -1 becomes int.MaxValue, 0 becomes 1, and any other value is returned unchanged.
	/// </summary>
	public static int FixStack(int stack) {
		if ( stack == -1 ) {
			return int.MaxValue;
		} else {
			if ( stack == 0 ) {
				return 1;
			} else {
				return stack;
			}
		}
	}
}
