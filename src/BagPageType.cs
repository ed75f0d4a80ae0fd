/// <summary>
/// What an item shown in a bag page offers in its tooltip (CItem.m_shopType): a god soul set in a
/// weapon is unloaded.
/// </summary>
public static class BagPageType
{
    public const int eBPT_God = (int)ContainerDef.ContainerType.imGodWeaponUnload;
}
