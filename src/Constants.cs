/*
 * Protobuf enum contract named Constants; it declares no values at all.
 */
using ProtoBuf;

[ProtoContract(Name=@"Constants")]
public enum Constants
{
}
