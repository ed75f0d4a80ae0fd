/*
 * Request pairing a 64-bit item id with an int weapon id under tags 1 and 2. protobuf-net skips
 * both when they are zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodWeaponEmbed")]
    public partial class C2SGodWeaponEmbed : global::ProtoBuf.IExtensible
    {
        public C2SGodWeaponEmbed() {}

        private long _god_soul_item_id = default(long);
        /// <summary>
        /// The 64-bit id is written as a varint under key 0x08. For example, 1 encodes as 0x08
        /// 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"god_soul_item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long god_soul_item_id
        {
            get { return _god_soul_item_id; }
            set { _god_soul_item_id = value; }
        }

        private int _god_weapon_id = default(int);
        /// <summary>
        /// god_weapon_id is sent under key 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"god_weapon_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int god_weapon_id
        {
            get { return _god_weapon_id; }
            set { _god_weapon_id = value; }
        }

        /// <summary>
        /// protobuf-net stores unknown tags from the peer here so they survive a read-then-write
        /// round trip. The object is created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
