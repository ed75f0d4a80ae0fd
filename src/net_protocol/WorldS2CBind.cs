/*
 * Defines a protobuf-net message with one required integer, state, that is always written as
 * varint field 1. Any fields the type does not declare are kept in extensionObject, so they
 * survive re-serialization.
 */
using System;
using ProtoBuf;


namespace net_protocol {
[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"WorldS2CBind")]
  public class WorldS2CBind : global::ProtoBuf.IExtensible

  {
    public WorldS2CBind() {}	/// <summary>
        /// 0:未加入;1:已加入
        /// </summary>
    private int _state;

    [global::ProtoBuf.ProtoMember(1,IsRequired=true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
