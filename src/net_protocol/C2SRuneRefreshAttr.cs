/*
 * Protobuf message with four optional fields: item_id, rune_slot, type and advanced. Its first
 * three tags match the sibling rune messages, with advanced added at tag 4. All fields default to
 * 0 and are left off the wire while they are 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRuneRefreshAttr")]
    public class C2SRuneRefreshAttr : IExtensible
    {
        private long _item_id;
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
	
        private int _rune_slot;
        [ProtoMember(2, IsRequired = false, Name=@"rune_slot", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }
	
        private int _type;
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
	
        private int _advanced;
        /// <summary>
        /// advanced is an int, not a bool. A value of 0 sends nothing at tag 4, while 1 adds the
        /// two bytes 32 and 1.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"advanced", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int advanced
        {
            get { return _advanced; }
            set { _advanced = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Fields with unknown tags are stored in extensionObject when read, and are written back
        /// out on the next serialize.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
