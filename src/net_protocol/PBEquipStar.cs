/*
 * Pairs an int part_id with an int part_star in a two-field protobuf message, tags 1 and 2, that
 * protobuf-net reads and writes. Both fields default to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBEquipStar")]
    public partial class PBEquipStar : global::ProtoBuf.IExtensible
    {
        public PBEquipStar() {}

        private int _part_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"part_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int part_id
        {
            get { return _part_id; }
            set { _part_id = value; }
        }

        /// <summary>
        /// protobuf-net matches this field by tag 2. The property can be renamed freely, but the
        /// number must stay the same on both ends of the connection.
        /// </summary>
        private int _part_star = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"part_star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int part_star
        {
            get { return _part_star; }
            set { _part_star = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
