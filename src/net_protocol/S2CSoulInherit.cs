/*
 * Carries four scalar protobuf fields, two longs and two ints grouped as dest and src pairs,
 * numbered 1 to 4 and all varint-encoded. Every field defaults to 0 and is omitted from the output
 * when it is 0, so a receiver cannot tell a sent 0 from a missing field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulInherit")]
    public partial class S2CSoulInherit : global::ProtoBuf.IExtensible
    {
        public S2CSoulInherit() {}

        /// <summary>
        /// Field 1 as a varint gives the tag byte 0x08; a value of 150 is then written as 0x96
        /// 0x01, three bytes in all.
        /// </summary>
        private long _dest_item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"dest_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long dest_item_id
        {
            get { return _dest_item_id; }
            set { _dest_item_id = value; }
        }

        private int _dest_soul_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"dest_soul_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dest_soul_id
        {
            get { return _dest_soul_id; }
            set { _dest_soul_id = value; }
        }

        /// <summary>
        /// Is a long like dest_item_id, so any long id round-trips without the truncation an int
        /// field would force.
        /// </summary>
        private long _src_item_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"src_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long src_item_id
        {
            get { return _src_item_id; }
            set { _src_item_id = value; }
        }

        private int _src_soul_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"src_soul_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int src_soul_id
        {
            get { return _src_soul_id; }
            set { _src_soul_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
