/*
 * Defines a message with a single repeated tag-1 list of PlayerAttr entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattlePlayerList")]
    public partial class S2CGangBattlePlayerList : global::ProtoBuf.IExtensible
    {
        public S2CGangBattlePlayerList() {}

        /// <summary>
        /// The name is singular but the field is a list. Each PlayerAttr is its own tag-1 record,
        /// read back in the order sent, and a message with no records leaves the list empty.
        /// </summary>
        private readonly List<PlayerAttr> _player = new List<PlayerAttr>();
        [ProtoMember(1, Name=@"player", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> player
        {
            get { return _player; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Returns the unknown-field store, creating it only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
