/*
 * Describes a slot by id, with a next-level value and a repeated list of PBRedRuneAttr. Each of
 * those in turn nests PBRuneAttr lists, giving a three-level tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRedRuneSlot")]
    public partial class PBRedRuneSlot : global::ProtoBuf.IExtensible
    {
        public PBRedRuneSlot() {}

        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Zero is the default and is skipped on write.
        /// </summary>
        private int _next_level_power_star = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"next_level_power_star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int next_level_power_star
        {
            get { return _next_level_power_star; }
            set { _next_level_power_star = value; }
        }

        /// <summary>
        /// The list is never null and cannot be replaced, only filled. An empty list writes
        /// nothing, so an absent field and a field with no entries look alike to the reader.
        /// </summary>
        private readonly List<PBRedRuneAttr> _red_rune_attrs = new List<PBRedRuneAttr>();
        [ProtoMember(3, Name=@"red_rune_attrs", DataFormat = DataFormat.Default)]
        public List<PBRedRuneAttr> red_rune_attrs
        {
            get { return _red_rune_attrs; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
