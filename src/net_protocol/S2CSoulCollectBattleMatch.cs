/*
 * Describes a protobuf message of five fields that protobuf-net reads and writes: a repeated int
 * list, an int, a long, a string and a float. The ints and the long travel as varints and the
 * float as four fixed bytes. Scalar fields that equal their default (0 or an empty string) are
 * left out of the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulCollectBattleMatch")]
    public partial class S2CSoulCollectBattleMatch : global::ProtoBuf.IExtensible
    {
        public S2CSoulCollectBattleMatch() {}

        /// <summary>
        /// Each element is written unpacked with its own tag; for example, holes [3, 7] becomes the
        /// bytes 08 03 08 07.
        /// </summary>
        private readonly List<int> _holes = new List<int>();
        [ProtoMember(1, Name=@"holes", DataFormat = DataFormat.TwosComplement)]
        public List<int> holes
        {
            get { return _holes; }
        }

        private int _other_combat_power = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"other_combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int other_combat_power
        {
            get { return _other_combat_power; }
            set { _other_combat_power = value; }
        }

        /// <summary>
        /// As a varint, a small positive id takes one or two bytes, while a negative long takes
        /// ten.
        /// </summary>
        private long _other_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"other_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long other_id
        {
            get { return _other_id; }
            set { _other_id = value; }
        }

        private string _other_name = "";
        [ProtoMember(4, IsRequired = false, Name=@"other_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string other_name
        {
            get { return _other_name; }
            set { _other_name = value; }
        }

        /// <summary>
        /// Field 5 with wire type 5 gives the tag byte 0x2D, followed by the float's four bytes.
        /// </summary>
        private float _time_up = default(float);
        [ProtoMember(5, IsRequired = false, Name=@"time_up", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float time_up
        {
            get { return _time_up; }
            set { _time_up = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
