/*
 * Describes a rune group entry: a group number, a lock flag, a level and a repeated list of nested
 * PBRuneAttr, on tags 1 to 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRedRuneAttr")]
    public partial class PBRedRuneAttr : global::ProtoBuf.IExtensible
    {
        public PBRedRuneAttr() {}

        /// <summary>
        /// Group zero is the default and is omitted on write.
        /// </summary>
        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Encoded as a varint bool. False is the default and is not written.
        /// </summary>
        private bool _isLocked = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"isLocked", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// A get-only list allocated at construction, so it is never null. Each element is written
        /// as a length-prefixed nested message on tag 4, and reading into an existing instance
        /// appends to its current contents.
        /// </summary>
        private readonly List<PBRuneAttr> _rune_attrs = new List<PBRuneAttr>();
        [ProtoMember(4, Name=@"rune_attrs", DataFormat = DataFormat.Default)]
        public List<PBRuneAttr> rune_attrs
        {
            get { return _rune_attrs; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
