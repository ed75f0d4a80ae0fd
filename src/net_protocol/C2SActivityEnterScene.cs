/*
 * Protobuf message carrying two required integers, activity_id at tag 1 and scene_id at tag 2.
 * protobuf-net matches fields by these tag numbers, not by name. Any unknown fields met while
 * reading are kept in the extension object, so they go back out when the message is serialized
 * again.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SActivityEnterScene")]
    public class C2SActivityEnterScene : IExtensible
    {
        private int _activity_id;
        [ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
        public int activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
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
