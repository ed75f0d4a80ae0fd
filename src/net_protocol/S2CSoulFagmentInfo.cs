/*
 * Holds one repeated field of PBSoulFagment messages, numbered 1, which protobuf-net fills element
 * by element into the readonly item list. An absent field leaves the list empty, not null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulFagmentInfo")]
    public partial class S2CSoulFagmentInfo : global::ProtoBuf.IExtensible
    {
        public S2CSoulFagmentInfo() {}

        private readonly List<PBSoulFagment> _item = new List<PBSoulFagment>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBSoulFagment> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
