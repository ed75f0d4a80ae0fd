/*
 * Protocol message naming an equipment item and a stone item by 64-bit id, as optional varint
 * fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SEnchantEmbed")]
    public partial class C2SEnchantEmbed : global::ProtoBuf.IExtensible
    {
        public C2SEnchantEmbed() {}

        /// <summary>
        /// An id of 0 is the default and is not sent, so a reader cannot tell it from an absent id.
        /// </summary>
        private long _equip_item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        private long _stone_item_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"stone_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long stone_item_id
        {
            get { return _stone_item_id; }
            set { _stone_item_id = value; }
        }

        /// <summary>
        /// Fields unknown to this class are kept here and written out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
