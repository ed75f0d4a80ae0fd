/*
 * Carries a repeated list of PBActivityLeftSecond entries as a protobuf message handled by
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CActivityLeftSecond")]
    public partial class S2CActivityLeftSecond : global::ProtoBuf.IExtensible
    {
        public S2CActivityLeftSecond() {}

        /// <summary>
        /// Read-only and created with the object, so it is never null. protobuf-net adds each
        /// decoded entry to it in wire order.
        /// </summary>
        private readonly List<PBActivityLeftSecond> _item = new List<PBActivityLeftSecond>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBActivityLeftSecond> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
