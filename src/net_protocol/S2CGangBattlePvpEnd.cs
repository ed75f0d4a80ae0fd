/*
 * Server-to-client message with the losing and winning player lists of a gang battle PvP round and
 * an optional player count. protobuf-net reads and writes it by the ProtoMember tags, so the tag
 * numbers define the wire layout, not the order of the properties. Both lists are get-only and
 * created with the object, so they are never null and deserialization appends to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattlePvpEnd")]
    public partial class S2CGangBattlePvpEnd : global::ProtoBuf.IExtensible
    {
        public S2CGangBattlePvpEnd() {}

        /// <summary>
        /// Tag 1 is written as one length-delimited entry per player, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly List<PBGangBattlePlayer> _lose_player = new List<PBGangBattlePlayer>();
        [ProtoMember(1, Name=@"lose_player", DataFormat = DataFormat.Default)]
        public List<PBGangBattlePlayer> lose_player
        {
            get { return _lose_player; }
        }

        /// <summary>
        /// Stays null when the field is absent, and a null value is left out on write, so readers
        /// must check it before use.
        /// </summary>
        private S2CGangBattlePlayerCount _player_count = null;
        [ProtoMember(2, IsRequired = false, Name=@"player_count", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CGangBattlePlayerCount player_count
        {
            get { return _player_count; }
            set { _player_count = value; }
        }

        private readonly List<PBGangBattlePlayer> _win_player = new List<PBGangBattlePlayer>();
        [ProtoMember(3, Name=@"win_player", DataFormat = DataFormat.Default)]
        public List<PBGangBattlePlayer> win_player
        {
            get { return _win_player; }
        }

        /// <summary>
        /// Keeps fields with unknown tags so they survive a read and write. It is created only when
        /// GetExtensionObject is called with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
