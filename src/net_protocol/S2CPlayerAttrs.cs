/*
 * Wraps a repeated list of PlayerAttr messages under tag 1, so any number of attributes travel in
 * one message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPlayerAttrs")]
    public partial class S2CPlayerAttrs : global::ProtoBuf.IExtensible
    {
        public S2CPlayerAttrs() {}

        /// <summary>
        /// Readonly and getter-only; decoded entries are appended in wire order. An empty list
        /// produces no tag 1 bytes.
        /// </summary>
        private readonly List<PlayerAttr> _player_attrs = new List<PlayerAttr>();
        [ProtoMember(1, Name=@"player_attrs", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> player_attrs
        {
            get { return _player_attrs; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
