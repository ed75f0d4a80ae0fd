/*
 * Client request carrying only a list of 64-bit item ids on tag 1. The list is not packed, so
 * three ids produce three separate 0x08-keyed varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SSoulQueryPower")]
    public partial class C2SSoulQueryPower : global::ProtoBuf.IExtensible
    {
        public C2SSoulQueryPower() {}

        /// <summary>
        /// The list is created together with the object, so it is never null, even after reading a
        /// message that holds no ids.
        /// </summary>
        private readonly List<long> _item_ids = new List<long>();
        [ProtoMember(1, Name=@"item_ids", DataFormat = DataFormat.TwosComplement)]
        public List<long> item_ids
        {
            get { return _item_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
