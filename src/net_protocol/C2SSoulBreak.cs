/*
 * Client request holding a break_type int on tag 1 and a 64-bit item_id on tag 2. Each is omitted
 * from the output while it still equals 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SSoulBreak")]
    public partial class C2SSoulBreak : global::ProtoBuf.IExtensible
    {
        public C2SSoulBreak() {}

        private int _break_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"break_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int break_type
        {
            get { return _break_type; }
            set { _break_type = value; }
        }

        private long _item_id = default(long);
        /// <summary>
        /// The key byte for tag 2 with varint encoding is (2 &lt;&lt; 3) | 0 = 0x10. It is followed
        /// by item_id as a varint of one to ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
