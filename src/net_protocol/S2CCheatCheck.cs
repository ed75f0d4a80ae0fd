/*
 * Holds an int and a long that protobuf-net writes as fields 1 and 2, and keeps any fields it does
 * not declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCheatCheck")]
    public partial class S2CCheatCheck : global::ProtoBuf.IExtensible
    {
        public S2CCheatCheck() {}

        private int _interval = default(int);
        /// <summary>
        /// Written as a varint keyed 0x08; a value of 0 equals the default, so it is left out and
        /// reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"interval", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        private long _server_time = default(long);
        /// <summary>
        /// Varint long: 300 takes two bytes, and any negative value takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"server_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
