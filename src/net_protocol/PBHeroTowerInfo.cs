/*
 * Serializes three ints and a long together as one protobuf message through protobuf-net. Every
 * field is optional and omitted when zero, so an all-zero instance encodes to no bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBHeroTowerInfo")]
    public partial class PBHeroTowerInfo : global::ProtoBuf.IExtensible
    {
        public PBHeroTowerInfo() {}

        private int _battle_group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"battle_group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int battle_group
        {
            get { return _battle_group; }
            set { _battle_group = value; }
        }

        /// <summary>
        /// The property named order is only a field name. protobuf-net decides what is written
        /// first by tag number, so tag 2 follows tag 1.
        /// </summary>
        private int _order = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Tag 3 is a long with the header 0x18. int and long share the varint encoding, so a peer
        /// that reads this tag as an int gets the value back intact only while it fits in 32 bits.
        /// </summary>
        private long _tower_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"tower_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long tower_id
        {
            get { return _tower_id; }
            set { _tower_id = value; }
        }

        private int _tower_type = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"tower_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int tower_type
        {
            get { return _tower_type; }
            set { _tower_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
