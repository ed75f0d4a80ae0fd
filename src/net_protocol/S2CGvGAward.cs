/*
 * Pairs a list of PBGvGAward entries with a rank in one protobuf-net message; the list is written
 * as repeated tag 1 and the rank as an optional varint on tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGvGAward")]
    public partial class S2CGvGAward : global::ProtoBuf.IExtensible
    {
        public S2CGvGAward() {}

        /// <summary>
        /// Readonly and never null; deserializing appends to it, so reusing an instance for a
        /// second read accumulates entries rather than replacing them.
        /// </summary>
        private readonly List<PBGvGAward> _item = new List<PBGvGAward>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBGvGAward> item
        {
            get { return _item; }
        }

        private int _rank = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
