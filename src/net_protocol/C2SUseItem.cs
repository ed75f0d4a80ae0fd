/*
 * Client request naming an item and a target, both as 64-bit ids on tags 1 and 2, and left to
 * protobuf-net to encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SUseItem")]
    public partial class C2SUseItem : global::ProtoBuf.IExtensible
    {
        public C2SUseItem() {}

        private long _item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// target_id has no separate presence flag. Leaving it unset and setting it to 0 produce
        /// the same bytes, so the receiver sees the two cases alike.
        /// </summary>
        private long _target_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"target_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
