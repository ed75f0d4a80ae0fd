/*
 * Defines a message with one repeated tag-1 list of PBGangBattlePlayerCount entries; it also
 * travels nested inside S2CGangBattleEnterNotify.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattlePlayerCount")]
    public partial class S2CGangBattlePlayerCount : global::ProtoBuf.IExtensible
    {
        public S2CGangBattlePlayerCount() {}

        /// <summary>
        /// Never null, and reading adds entries through the getter. An instance reused for a second
        /// read therefore holds both sets unless the list is cleared.
        /// </summary>
        private readonly List<PBGangBattlePlayerCount> _player_count = new List<PBGangBattlePlayerCount>();
        [ProtoMember(1, Name=@"player_count", DataFormat = DataFormat.Default)]
        public List<PBGangBattlePlayerCount> player_count
        {
            get { return _player_count; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
