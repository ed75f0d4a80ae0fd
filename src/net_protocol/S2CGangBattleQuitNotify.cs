using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleQuitNotify")]
    public partial class S2CGangBattleQuitNotify : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleQuitNotify() {}

        /// <summary>
        /// Null is the default and is skipped on write, so a message with neither field set
        /// serializes to zero bytes.
        /// </summary>
        private PlayerAttr _player = null;
        [ProtoMember(1, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player
        {
            get { return _player; }
            set { _player = value; }
        }

        private S2CGangBattlePlayerCount _player_count = null;
        [ProtoMember(2, IsRequired = false, Name=@"player_count", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CGangBattlePlayerCount player_count
        {
            get { return _player_count; }
            set { _player_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
