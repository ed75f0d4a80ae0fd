/*
 * Protobuf message naming an item_id, a rune_slot, an attr_id, a lock_flag and a type, all
 * optional with 0 defaults. protobuf-net skips each field while it is 0, so the encoded size grows
 * only with the fields actually set.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRuneLockAttr")]
    public class C2SRuneLockAttr : IExtensible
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
	
        private int _attr_id;
        [ProtoMember(3, IsRequired = false, Name=@"attr_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int attr_id
        {
            get { return _attr_id; }
            set { _attr_id = value; }
        }
	
        private int _lock_flag;
        /// <summary>
        /// lock_flag is an int, not a bool. Since 0 is the default and is never written, clearing
        /// it sends no tag 4 at all, and the reader keeps its own 0.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"lock_flag", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lock_flag
        {
            get { return _lock_flag; }
            set { _lock_flag = value; }
        }
	
        private int _type;
        /// <summary>
        /// type at tag 5 has key byte 40, so with only item_id 7 and type 1 set, the message is 8,
        /// 7, 40, 1.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// GetExtensionObject is implemented explicitly, so it is reached only through IExtensible.
        /// Extensible creates the backing store on demand when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
