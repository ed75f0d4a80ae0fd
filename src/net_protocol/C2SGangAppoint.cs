/*
 * Protobuf message naming a gang_id, a role_id and an int position, all required, so each is
 * written on every serialize even when it holds zero.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SGangAppoint")]
    public class C2SGangAppoint : IExtensible
    {
        private long _gang_id;
        [ProtoMember(1, IsRequired = true, Name=@"gang_id", DataFormat = DataFormat.TwosComplement)]
        public long gang_id
        {
            get { return _gang_id; }
            set { _gang_id = value; }
        }
	
        private long _role_id;
        [ProtoMember(2, IsRequired = true, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
	
        private int _position;
        /// <summary>
        /// position is an int while the two ids are long, but all three use the varint wire type.
        /// The peer matches them by tags 1 to 3, not by property name.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
