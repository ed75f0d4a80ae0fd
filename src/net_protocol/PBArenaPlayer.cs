/*
 * Wraps a PlayerAttr message with an order number; protobuf-net nests the PlayerAttr under tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBArenaPlayer")]
    public partial class PBArenaPlayer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this parameterless constructor when decoding, and the field
        /// initializers supply every default.
        /// </summary>
        public PBArenaPlayer() {}

        private int _order = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Defaults to null and stays null after reading a message that lacks tag 2, so callers
        /// must check it before use. A null player is not written.
        /// </summary>
        private PlayerAttr _player = null;
        [ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player
        {
            get { return _player; }
            set { _player = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
