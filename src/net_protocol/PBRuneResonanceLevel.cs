/*
 * Groups rune slots under an item_id and level as a protobuf message handled by protobuf-net. The
 * scalar fields are plain wrappers that are skipped on the wire when zero. The rune_star list
 * nests PBRuneSlot messages, and each of those in turn holds PBRuneAttr entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRuneResonanceLevel")]
    public partial class PBRuneResonanceLevel : global::ProtoBuf.IExtensible
    {
        public PBRuneResonanceLevel() {}

        private int _item_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Read-only and created up front, so it is never null. protobuf-net adds decoded slots to
        /// this same list, and deserializing into an existing instance appends to the list rather
        /// than replacing it.
        /// </summary>
        private readonly List<PBRuneSlot> _rune_star = new List<PBRuneSlot>();
        [ProtoMember(3, Name=@"rune_star", DataFormat = DataFormat.Default)]
        public List<PBRuneSlot> rune_star
        {
            get { return _rune_star; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
