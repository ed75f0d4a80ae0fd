/*
 * Asks to embed a rune item into a constellation slot, naming constellation_id, the 64-bit
 * rune_item_id and rune_slot as optional varint fields 1 to 3. Zero members are skipped on write
 * and come back as 0 on read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRuneEmbed")]
    public partial class C2SRuneEmbed : global::ProtoBuf.IExtensible
    {
        public C2SRuneEmbed() {}

        private int _constellation_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"constellation_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int constellation_id
        {
            get { return _constellation_id; }
            set { _constellation_id = value; }
        }

        /// <summary>
        /// Declared long, like the other item ids in these messages; with TwosComplement any
        /// positive value up to 2^63 - 1 fits in at most nine varint bytes.
        /// </summary>
        private long _rune_item_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"rune_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long rune_item_id
        {
            get { return _rune_item_id; }
            set { _rune_item_id = value; }
        }

        private int _rune_slot = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"rune_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
