/*
 * Protobuf message pairing a craft_id with an equip_id, both required 64-bit values written on
 * every serialize.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SEquipCraftDirect")]
    public class C2SEquipCraftDirect : IExtensible
    {
        private long _craft_id;
        /// <summary>
        /// TwosComplement encodes a plain varint, so a small positive id such as 300 takes 2 bytes
        /// while any negative long takes 10.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"craft_id", DataFormat = DataFormat.TwosComplement)]
        public long craft_id
        {
            get { return _craft_id; }
            set { _craft_id = value; }
        }
	
        private long _equip_id;
        [ProtoMember(2, IsRequired = true, Name=@"equip_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_id
        {
            get { return _equip_id; }
            set { _equip_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
