/*
 * Wraps a repeated PBStatue field numbered 1, which protobuf-net reads into the readonly
 * statue_list by adding each decoded element. An empty or missing field leaves an empty list, and
 * reusing an instance appends to its old entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CStatueList")]
    public partial class S2CStatueList : global::ProtoBuf.IExtensible
    {
        public S2CStatueList() {}

        private readonly List<PBStatue> _statue_list = new List<PBStatue>();
        [ProtoMember(1, Name=@"statue_list", DataFormat = DataFormat.Default)]
        public List<PBStatue> statue_list
        {
            get { return _statue_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
