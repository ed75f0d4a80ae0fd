/*
 * Protobuf message with a required index at tag 1 and a required room_type at tag 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRoomList")]
    public class C2SRoomList : IExtensible
    {
        private int _index;
        /// <summary>
        /// Because index is required, it is written even when 0, so a request for index 0 still
        /// carries key byte 8 and a 0 byte.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
	
        private int _room_type;
        [ProtoMember(2, IsRequired = true, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
