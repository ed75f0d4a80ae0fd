/*
 * Wraps a single repeated field of S2CLakessDailyAwards entries on tag 1, each written as a
 * length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CLakessAwards")]
    public partial class S2CLakessAwards : global::ProtoBuf.IExtensible
    {
        public S2CLakessAwards() {}

        /// <summary>
        /// Readonly and never null; an empty list encodes to an empty message, and decoding appends
        /// entries in wire order.
        /// </summary>
        private readonly List<S2CLakessDailyAwards> _awards = new List<S2CLakessDailyAwards>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<S2CLakessDailyAwards> awards
        {
            get { return _awards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
