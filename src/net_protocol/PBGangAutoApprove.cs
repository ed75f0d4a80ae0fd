/*
 * Holds one flag and two integer thresholds as a protobuf message handled by protobuf-net. Every
 * member defaults to false or zero, and such values are not written. A message with the flag off
 * and both thresholds zero therefore serializes to no bytes at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGangAutoApprove")]
    public partial class PBGangAutoApprove : global::ProtoBuf.IExtensible
    {
        public PBGangAutoApprove() {}

        /// <summary>
        /// The bool uses the plain varint encoding, so true is written as 08 01. False matches the
        /// default and is omitted, so a reader cannot tell an explicit false from an absent field.
        /// </summary>
        private bool _isAuto = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"isAuto", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isAuto
        {
            get { return _isAuto; }
            set { _isAuto = value; }
        }

        private int _min_combat_power = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"min_combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int min_combat_power
        {
            get { return _min_combat_power; }
            set { _min_combat_power = value; }
        }

        private int _min_level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"min_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int min_level
        {
            get { return _min_level; }
            set { _min_level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
