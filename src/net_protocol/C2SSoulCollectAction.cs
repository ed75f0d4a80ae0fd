/*
 * Client request made of two integer lists: ints on tag 1 and longs on tag 2. Both lists are
 * created with the object and have no setter, so callers fill them with Add instead of assigning
 * new lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SSoulCollectAction")]
    public partial class C2SSoulCollectAction : global::ProtoBuf.IExtensible
    {
        public C2SSoulCollectAction() {}

        /// <summary>
        /// The list is not marked IsPacked, so every element is written with its own 0x08 key.
        /// Decoding into an existing instance appends to this list rather than replacing it.
        /// </summary>
        private readonly List<int> _hole_soul_ids = new List<int>();
        [ProtoMember(1, Name=@"hole_soul_ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> hole_soul_ids
        {
            get { return _hole_soul_ids; }
        }

        private readonly List<long> _hole_soul_item_ids = new List<long>();
        [ProtoMember(2, Name=@"hole_soul_item_ids", DataFormat = DataFormat.TwosComplement)]
        public List<long> hole_soul_item_ids
        {
            get { return _hole_soul_item_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
