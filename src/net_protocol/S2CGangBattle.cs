/*
 * Defines a message with two longs, fightCountDownTime and fightTime (tags 1 and 2), a repeated
 * PBGangBattleParticipant list (tag 3) and an int state (tag 4).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattle")]
    public partial class S2CGangBattle : global::ProtoBuf.IExtensible
    {
        public S2CGangBattle() {}

        /// <summary>
        /// Zero is the default and is skipped on write; this class does not fix a unit for the
        /// value.
        /// </summary>
        private long _fightCountDownTime = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"fightCountDownTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fightCountDownTime
        {
            get { return _fightCountDownTime; }
            set { _fightCountDownTime = value; }
        }

        /// <summary>
        /// Stored as a 64-bit varint, so a value of 20000 takes three bytes.
        /// </summary>
        private long _fightTime = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"fightTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fightTime
        {
            get { return _fightTime; }
            set { _fightTime = value; }
        }

        /// <summary>
        /// A getter-only list between the scalar tags. Entries are appended during reading, and an
        /// empty list sends nothing.
        /// </summary>
        private readonly List<PBGangBattleParticipant> _participants = new List<PBGangBattleParticipant>();
        [ProtoMember(3, Name=@"participants", DataFormat = DataFormat.Default)]
        public List<PBGangBattleParticipant> participants
        {
            get { return _participants; }
        }

        /// <summary>
        /// A state of 0 equals the default and is not sent, so a reader cannot tell it from a
        /// missing state.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
