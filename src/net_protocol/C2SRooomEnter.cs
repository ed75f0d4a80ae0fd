/*
 * Protobuf message with a required room_type at tag 2 and optional room_id and scene_id at tags 1
 * and 3. The tag numbers, not the declaration order, identify each field on the wire.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomEnter")]
    public class C2SRooomEnter : IExtensible
    {
        private int _room_id;
        /// <summary>
        /// room_id is optional with a default of 0, so a 0 room_id is not written and the reader
        /// sees 0 either way.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }
	
        private int _room_type;
        [ProtoMember(2, IsRequired = true, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }
	
        private int _scene_id;
        /// <summary>
        /// scene_id follows the same rule. With both optional fields at 0, only room_type is sent,
        /// so room_type 2 encodes as bytes 16 and 2.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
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
