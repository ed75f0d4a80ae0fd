/*
 * Carries four integer counters as one protobuf-net message: losses, score, wins and win streak,
 * tagged 1 to 4. Each field is optional with a default of zero. A zero value is left off the wire,
 * and a missing field reads back as zero, so the receiver cannot tell a zero apart from a field
 * that was never sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBLadderInfo")]
    public partial class PBLadderInfo : global::ProtoBuf.IExtensible
    {
        public PBLadderInfo() {}

        private int _lose_count = default(int);
        /// <summary>
        /// TwosComplement encodes the value as a plain varint. Small non-negative counts take one
        /// byte, but any negative value costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"lose_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lose_count
        {
            get { return _lose_count; }
            set { _lose_count = value; }
        }

        private int _score = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private int _win_count = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"win_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_count
        {
            get { return _win_count; }
            set { _win_count = value; }
        }

        private int _win_streak_count = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"win_streak_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_streak_count
        {
            get { return _win_streak_count; }
            set { _win_streak_count = value; }
        }

        /// <summary>
        /// Holds fields with tags this contract does not declare, so fields added by a newer peer
        /// are kept when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
