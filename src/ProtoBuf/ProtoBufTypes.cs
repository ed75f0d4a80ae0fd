/*
 * Declares the enums and extension interfaces of the protobuf layer. IExtension pairs each Begin
 * call with a matching End call that takes the stream back. Enum values are explicit numbers, so
 * renumbering a member changes the meaning of any value already held.
 */
using System;
using System.IO;

namespace ProtoBuf
{
	public enum DataFormat
	{
		Default = 0,
		ZigZag = 1,
		TwosComplement = 2,
		FixedSize = 3,
		Group = 4,
	}

	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}

	public interface IExtension
	{
		Stream BeginAppend();
		void EndAppend(Stream stream, bool commit);
		Stream BeginQuery();
		void EndQuery(Stream stream);
		int GetLength();
	}

	public enum ImplicitFields
	{
		None = 0,
		AllPublic = 1,
		AllFields = 2,
	}

	/// <summary>
	/// Power-of-two values let options combine bitwise: Packed | AsReference is 5, and None (0)
	/// means no option is set.
	/// </summary>
	[Flags]
	public enum MemberSerializationOptions
	{
		None = 0,
		Packed = 1,
		Required = 2,
		AsReference = 4,
		DynamicType = 8,
		OverwriteList = 16,
	}

	public enum PrefixStyle
	{
		None = 0,
		Base128 = 1,
		Fixed32 = 2,
		Fixed32BigEndian = 3,
	}

	internal enum ProtoTypeCode
	{
		Empty = 0,
		Unknown = 1,
		Boolean = 3,
		Char = 4,
		SByte = 5,
		Byte = 6,
		Int16 = 7,
		UInt16 = 8,
		Int32 = 9,
		UInt32 = 10,
		Int64 = 11,
		UInt64 = 12,
		Single = 13,
		Double = 14,
		Decimal = 15,
		DateTime = 16,
		String = 18,
		TimeSpan = 100,
		ByteArray = 101,
		Guid = 102,
		Uri = 103,
	}

	internal enum TimeSpanScale
	{
		Days = 0,
		Hours = 1,
		Minutes = 2,
		Seconds = 3,
		Milliseconds = 4,
		Ticks = 5,
		MinMax = 15,
	}

	/// <summary>
	/// Values 0 to 5 follow the protobuf wire type numbers, while None (-1) and SignedVariant (8)
	/// lie outside that range.
	/// </summary>
	public enum WireType
	{
		None = -1,
		Variant = 0,
		Fixed64 = 1,
		String = 2,
		StartGroup = 3,
		EndGroup = 4,
		Fixed32 = 5,
		SignedVariant = 8,
	}
}
