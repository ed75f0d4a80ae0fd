/// <summary>
/// Plain value bundle: two flags, two ints, two floats.
/// </summary>
public struct WeaponAttr
{
	public bool isFull;
	public bool isSameSoul;
	public int soulElement;
	public int soulLowLv;
	public float gongmingRate;
	public float elementRate;
}
