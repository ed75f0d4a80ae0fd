/*
 * Wraps a single optional PlayerAttr as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCityEnterNotify")]
    public partial class S2CCityEnterNotify : global::ProtoBuf.IExtensible
    {
        public S2CCityEnterNotify() {}

        /// <summary>
        /// Null is the default, so a null value is not written and an absent field leaves it null;
        /// callers must null-check.
        /// </summary>
        private PlayerAttr _player_attr = null;
        [ProtoMember(1, IsRequired = false, Name=@"player_attr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player_attr
        {
            get { return _player_attr; }
            set { _player_attr = value; }
        }

        /// <summary>
        /// Holds fields with tags this class lacks, created only when asked.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
