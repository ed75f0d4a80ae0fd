/*
 * Carries six scalar protobuf fields, two longs, a bool and three ints, numbered 1 to 6 for
 * protobuf-net. Longs and ints are varint-encoded, and the bool is written as a single varint 0 or
 * 1. Every field has a DefaultValue that matches its initializer, so zeros and false are omitted
 * from the output and a reader gets the same values back from their absence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CUpQuality")]
    public partial class S2CUpQuality : global::ProtoBuf.IExtensible
    {
        public S2CUpQuality() {}

        private long _addExp = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"addExp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long addExp
        {
            get { return _addExp; }
            set { _addExp = value; }
        }

        /// <summary>
        /// Only true is written, as the tag 0x10 followed by 0x01; false leaves the field out
        /// entirely.
        /// </summary>
        private bool _crt = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"crt", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool crt
        {
            get { return _crt; }
            set { _crt = value; }
        }

        /// <summary>
        /// Held as a long, so values beyond int range survive the round trip; a value of 1 takes
        /// one varint byte, while the largest positive longs take nine.
        /// </summary>
        private long _experience = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"experience", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long experience
        {
            get { return _experience; }
            set { _experience = value; }
        }

        private int _mercenary_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"mercenary_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mercenary_id
        {
            get { return _mercenary_id; }
            set { _mercenary_id = value; }
        }

        private int _slot = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private int _star = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
