/*
 * Wraps a repeated PBConvoyLog list as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyLog")]
    public partial class S2CConvoyLog : global::ProtoBuf.IExtensible
    {
        public S2CConvoyLog() {}

        /// <summary>
        /// No setter: protobuf-net appends decoded entries to this readonly list, which is never
        /// null and writes nothing when empty.
        /// </summary>
        private readonly List<PBConvoyLog> _log_list = new List<PBConvoyLog>();
        [ProtoMember(1, Name=@"log_list", DataFormat = DataFormat.Default)]
        public List<PBConvoyLog> log_list
        {
            get { return _log_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds fields with tags this class lacks.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
