/*
 * Reports a battle end as a list of PBAward entries plus four int counters: dead_count,
 * kill_count, result and score on tags 2 to 5. The award list is always non-null and grows by
 * appending when decoded. Each counter is an optional varint written only when nonzero, so a
 * result of 0 is indistinguishable from an absent one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CHeroTowerBattleEnd")]
    public partial class S2CHeroTowerBattleEnd : global::ProtoBuf.IExtensible
    {
        public S2CHeroTowerBattleEnd() {}

        private readonly List<PBAward> _award = new List<PBAward>();
        [ProtoMember(1, Name=@"award", DataFormat = DataFormat.Default)]
        public List<PBAward> award
        {
            get { return _award; }
        }

        private int _dead_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"dead_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dead_count
        {
            get { return _dead_count; }
            set { _dead_count = value; }
        }

        private int _kill_count = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"kill_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kill_count
        {
            get { return _kill_count; }
            set { _kill_count = value; }
        }

        /// <summary>
        /// result is an open int, not an enum, so any value the sender picks decodes unchanged;
        /// negative values cost ten bytes.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// A score of 150 encodes as key byte 0x28 followed by the two varint bytes 0x96 0x01.
        /// </summary>
        private int _score = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"score", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
