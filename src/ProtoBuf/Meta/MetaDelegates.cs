/*
 * Event handler signatures pairing a sender with typed event arguments.
 */
namespace ProtoBuf.Meta
{
	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);

	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
