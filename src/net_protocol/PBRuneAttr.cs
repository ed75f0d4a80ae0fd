/*
 * Describes one attribute on a rune as a protobuf message, read and written by protobuf-net
 * through the attributed properties. Each property is a bare wrapper over its field. Field numbers
 * 1 to 5 define the wire layout and must not be renumbered. Fields equal to their defaults (0 or
 * false) are not written, so a receiver cannot tell an explicit zero from an absent field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRuneAttr")]
    public partial class PBRuneAttr : global::ProtoBuf.IExtensible
    {
        public PBRuneAttr() {}

        private int _attrId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"attrId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attrId
        {
            get { return _attrId; }
            set { _attrId = value; }
        }

        private int _effect = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"effect", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int effect
        {
            get { return _effect; }
            set { _effect = value; }
        }

        private bool _isStar = default(bool);
        /// <summary>
        /// The bool uses the default varint format, taking one byte when true; false matches the
        /// default and is skipped entirely.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"isStar", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isStar
        {
            get { return _isStar; }
            set { _isStar = value; }
        }

        /// <summary>
        /// locked is an int here, while PBRuneSlot.isLocked is a bool, so the two are not
        /// interchangeable without a conversion.
        /// </summary>
        private int _locked = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"locked", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int locked
        {
            get { return _locked; }
            set { _locked = value; }
        }

        private int _value = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
