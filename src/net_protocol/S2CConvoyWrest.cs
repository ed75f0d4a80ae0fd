/*
 * Pairs an int with an optional PlayerAttr as fields 1 and 2 of a protobuf-net message, keeping
 * unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyWrest")]
    public partial class S2CConvoyWrest : global::ProtoBuf.IExtensible
    {
        public S2CConvoyWrest() {}

        private int _convoy_obj = default(int);
        /// <summary>
        /// Varint keyed 0x08; 0 is the default and is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"convoy_obj", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int convoy_obj
        {
            get { return _convoy_obj; }
            set { _convoy_obj = value; }
        }

        private PlayerAttr _player_attr = null;
        /// <summary>
        /// Length-delimited nested message keyed 0x12; a null value is skipped and an absent one
        /// reads as null, so readers must check it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"player_attr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player_attr
        {
            get { return _player_attr; }
            set { _player_attr = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
