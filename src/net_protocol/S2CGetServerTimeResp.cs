using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGetServerTimeResp")]
    public partial class S2CGetServerTimeResp : global::ProtoBuf.IExtensible
    {
        public S2CGetServerTimeResp() {}

        /// <summary>
        /// Sent next to server_time in the same reply; nothing here fixes the unit of either value.
        /// </summary>
        private long _client_time = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"client_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long client_time
        {
            get { return _client_time; }
            set { _client_time = value; }
        }

        /// <summary>
        /// 0 is the default and is left off the wire, so a zero timestamp and a missing one read
        /// back the same.
        /// </summary>
        private long _server_time = default(long);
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
