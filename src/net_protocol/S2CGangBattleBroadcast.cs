/*
 * Defines a message of three ints, territory_id, time and type (tags 1 to 3), and a string
 * win_gang (tag 4).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleBroadcast")]
    public partial class S2CGangBattleBroadcast : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleBroadcast() {}

        /// <summary>
        /// Zero is omitted on write and restored as zero on read.
        /// </summary>
        private int _territory_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"territory_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int territory_id
        {
            get { return _territory_id; }
            set { _territory_id = value; }
        }

        /// <summary>
        /// A 32-bit int: a value of 3600 takes two varint bytes, and this class sets no unit for
        /// it.
        /// </summary>
        private int _time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// What each type value means is not defined here; 0 is the default and never appears on
        /// the wire.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Initialised to an empty string, which is not sent. An absent tag 4 leaves it empty, and
        /// any text travels as UTF-8.
        /// </summary>
        private string _win_gang = "";
        [ProtoMember(4, IsRequired = false, Name=@"win_gang", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string win_gang
        {
            get { return _win_gang; }
            set { _win_gang = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
