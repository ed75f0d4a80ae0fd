/*
 * Holds one rune slot as a protobuf message: its lock flag, slot and rune_id numbers, and a
 * repeated list of PBRuneAttr messages. protobuf-net fills the properties by field number. Zero
 * and false values are not written, and the list is written as one entry per element in its
 * current order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRuneSlot")]
    public partial class PBRuneSlot : global::ProtoBuf.IExtensible
    {
        public PBRuneSlot() {}

        private bool _isLocked = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"isLocked", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }

        /// <summary>
        /// Has no setter, so callers edit the list in place. An empty list writes nothing and reads
        /// back as an empty list, never null.
        /// </summary>
        private readonly List<PBRuneAttr> _rune_attrs = new List<PBRuneAttr>();
        [ProtoMember(2, Name=@"rune_attrs", DataFormat = DataFormat.Default)]
        public List<PBRuneAttr> rune_attrs
        {
            get { return _rune_attrs; }
        }

        /// <summary>
        /// rune_id and slot default to 0, which is also what an absent field decodes to.
        /// </summary>
        private int _rune_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"rune_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rune_id
        {
            get { return _rune_id; }
            set { _rune_id = value; }
        }

        private int _slot = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
