/*
 * Wraps a repeated S2CEarlyActivityData list as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEarlyActivityDataList")]
    public partial class S2CEarlyActivityDataList : global::ProtoBuf.IExtensible
    {
        public S2CEarlyActivityDataList() {}

        /// <summary>
        /// Each element is written as a length-delimited nested message keyed 0x0A; reading appends
        /// to this readonly list, which is never null.
        /// </summary>
        private readonly List<S2CEarlyActivityData> _data = new List<S2CEarlyActivityData>();
        [ProtoMember(1, Name=@"data", DataFormat = DataFormat.Default)]
        public List<S2CEarlyActivityData> data
        {
            get { return _data; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds unrecognised tags.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
