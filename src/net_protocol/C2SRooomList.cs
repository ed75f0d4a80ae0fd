/*
 * Protobuf message with a required room_type at tag 1 and an optional dest_id at tag 2 that
 * defaults to 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomList")]
    public class C2SRooomList : IExtensible
    {
        private int _room_type;
        [ProtoMember(1, IsRequired = true, Name=@"room_type", DataFormat = DataFormat.TwosComplement)]
        public int room_type
        {
            get { return _room_type; }
            set { _room_type = value; }
        }
	
        private int _dest_id;
        /// <summary>
        /// Because dest_id is optional with a 0 default, leaving it at 0 drops tag 2 entirely and
        /// the message shrinks to room_type alone.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"dest_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dest_id
        {
            get { return _dest_id; }
            set { _dest_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
