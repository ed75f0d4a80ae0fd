/*
 * Internal serializer contracts: each reports its handled type and writes to a ProtoWriter or
 * reads from a ProtoReader. The type-level variant adds callback hooks, and a proxy exposes one
 * serializer.
 */
using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	internal interface IProtoSerializer
	{
		Type ExpectedType { get; }
		void Write(object value, ProtoWriter dest);
		object Read(object value, ProtoReader source);
		bool RequiresOldValue { get; }
		bool ReturnsValue { get; }
	}

	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(TypeModel.CallbackType callbackType);
		void Callback(object value, TypeModel.CallbackType callbackType, SerializationContext context);
	}

	internal interface ISerializerProxy
	{
		IProtoSerializer Serializer { get; }
	}
}
