/*
 * A single optional boolean win on tag 1; since false equals the declared default it is not
 * written, so an empty message decodes as win false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGvGEnd")]
    public partial class S2CGvGEnd : global::ProtoBuf.IExtensible
    {
        public S2CGvGEnd() {}

        /// <summary>
        /// Encoded as a varint 0 or 1 under key byte 0x08, which is tag 1 shifted left three bits
        /// with wire type 0.
        /// </summary>
        private bool _win = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"win", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool win
        {
            get { return _win; }
            set { _win = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
