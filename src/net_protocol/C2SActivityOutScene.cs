/*
 * Protobuf message with two required varint integers, is_pass at tag 1 and scene_id at tag 2.
 * Because both are required, protobuf-net writes them even when they are zero, so a zero is_pass
 * still reaches the wire as key byte 8 followed by byte 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SActivityOutScene")]
    public class C2SActivityOutScene : IExtensible
    {
        private int _is_pass;
        [ProtoMember(1, IsRequired = true, Name=@"is_pass", DataFormat = DataFormat.TwosComplement)]
        public int is_pass
        {
            get { return _is_pass; }
            set { _is_pass = value; }
        }
	
        private int _scene_id;
        [ProtoMember(2, IsRequired = true, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
