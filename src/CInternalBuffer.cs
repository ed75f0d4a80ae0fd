/// <summary>
/// The buffers the client gives itself when an actor is hit: knocked flying (12000) and knocked
/// along the ground (13000), which BufferControl handles on their own.
/// </summary>
public class CInternalBuffer
{
    public enum EBufferTypes
    {
        OrdinaryFlyType = 12000,
        DropDown = 13000,
    }
}
