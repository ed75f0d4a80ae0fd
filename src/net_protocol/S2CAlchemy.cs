/*
 * Carries five integers as a protobuf message read and written by protobuf-net: displayType and
 * nextDisplayType, money, and use_count alongside max_count. The class only stores these values;
 * it neither computes remaining uses nor checks that use_count stays within max_count. Zero values
 * are not written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAlchemy")]
    public partial class S2CAlchemy : global::ProtoBuf.IExtensible
    {
        public S2CAlchemy() {}

        private int _displayType = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"displayType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int displayType
        {
            get { return _displayType; }
            set { _displayType = value; }
        }

        /// <summary>
        /// Field numbers here follow the alphabetical order of the names. A new member must take an
        /// unused number rather than slot into that order, or existing peers would misread the
        /// fields.
        /// </summary>
        private int _max_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"max_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int max_count
        {
            get { return _max_count; }
            set { _max_count = value; }
        }

        private int _money = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        /// <summary>
        /// nextDisplayType sits beside displayType with its own field number. Both default to zero
        /// and are skipped when zero.
        /// </summary>
        private int _nextDisplayType = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"nextDisplayType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int nextDisplayType
        {
            get { return _nextDisplayType; }
            set { _nextDisplayType = value; }
        }

        private int _use_count = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"use_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int use_count
        {
            get { return _use_count; }
            set { _use_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
