/*
 * Holds a server-to-client message with a combat_power int as field 1 and an optional nested
 * PBChallengePlayer as field 2; S2CChallengeEnd also embeds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChallenge")]
    public partial class S2CChallenge : global::ProtoBuf.IExtensible
    {
        public S2CChallenge() {}

        /// <summary>
        /// 0 is the default and is omitted on write; a negative power would encode as a ten-byte
        /// varint.
        /// </summary>
        private int _combat_power = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        /// <summary>
        /// Null unless sent, because a null player is not written; readers must check for null.
        /// </summary>
        private PBChallengePlayer _player = null;
        [ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBChallengePlayer player
        {
            get { return _player; }
            set { _player = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
