/*
 * Protobuf message with three optional values: constellation_id, rune_slot and a 64-bit item_id.
 * Every field defaults to 0 and is skipped on write while 0, so a reader cannot tell a sent 0 from
 * an absent field.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRuneInherit")]
    public class C2SRuneInherit : IExtensible
    {
        private int _constellation_id;
        [ProtoMember(1, IsRequired = false, Name=@"constellation_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int constellation_id
        {
            get { return _constellation_id; }
            set { _constellation_id = value; }
        }
	
        private int _rune_slot;
        [ProtoMember(2, IsRequired = false, Name=@"rune_slot", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }
	
        /// <summary>
        /// item_id is a long while the other two are int, but all share the varint wire type. An
        /// item_id of 300 encodes at tag 3 as key 24 followed by bytes 172 and 2.
        /// </summary>
        private long _item_id;
        [ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
