/*
 * Holds a repeated PBAward field numbered 1. protobuf-net writes each element under the same tag
 * and, on reading, adds decoded elements to the readonly award list, which therefore starts empty,
 * not null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTLAwardSend")]
    public partial class S2CTLAwardSend : global::ProtoBuf.IExtensible
    {
        public S2CTLAwardSend() {}

        private readonly List<PBAward> _award = new List<PBAward>();
        [ProtoMember(1, Name=@"award", DataFormat = DataFormat.Default)]
        public List<PBAward> award
        {
            get { return _award; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
