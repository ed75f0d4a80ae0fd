/*
 * Describes one entry in S2CLakessAwards: the ints available, day, get_time and lakessId around a
 * list of PBAward entries on tag 2. Scalars are optional varints omitted when zero, and the award
 * list is readonly and grows by appending on read. protobuf-net writes the fields in tag order, 1
 * to 5.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CLakessDailyAwards")]
    public partial class S2CLakessDailyAwards : global::ProtoBuf.IExtensible
    {
        public S2CLakessDailyAwards() {}

        /// <summary>
        /// available is an int, not a bool, so values other than 0 and 1 pass through unchanged.
        /// </summary>
        private int _available = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"available", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int available
        {
            get { return _available; }
            set { _available = value; }
        }

        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(2, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private int _day = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"day", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        /// <summary>
        /// get_time is a 32-bit int, so it cannot hold a value above int.MaxValue, and a negative
        /// value takes ten bytes on the wire.
        /// </summary>
        private int _get_time = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"get_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int get_time
        {
            get { return _get_time; }
            set { _get_time = value; }
        }

        private int _lakessId = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"lakessId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lakessId
        {
            get { return _lakessId; }
            set { _lakessId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
