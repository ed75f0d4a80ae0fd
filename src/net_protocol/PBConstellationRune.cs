/*
 * Holds an id and level plus one optional PBRedRuneSlot and a list of PBRuneSlot, nesting both as
 * sub-messages under tags 3 and 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBConstellationRune")]
    public partial class PBConstellationRune : global::ProtoBuf.IExtensible
    {
        public PBConstellationRune() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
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
        /// red_rune_slot defaults to null and stays null when tag 3 is absent, so readers must
        /// check it before use. A null value is not written.
        /// </summary>
        private PBRedRuneSlot _red_rune_slot = null;
        [ProtoMember(3, IsRequired = false, Name=@"red_rune_slot", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRedRuneSlot red_rune_slot
        {
            get { return _red_rune_slot; }
            set { _red_rune_slot = value; }
        }

        /// <summary>
        /// rune_slots is never null. Its elements are written one per tag 4 record in list order,
        /// and decoding appends them to the existing list.
        /// </summary>
        private readonly List<PBRuneSlot> _rune_slots = new List<PBRuneSlot>();
        [ProtoMember(4, Name=@"rune_slots", DataFormat = DataFormat.Default)]
        public List<PBRuneSlot> rune_slots
        {
            get { return _rune_slots; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
