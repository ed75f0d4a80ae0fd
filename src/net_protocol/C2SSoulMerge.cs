/*
 * Protobuf message with a repeated list of long merge_souls at tag 1 and an optional long item_id
 * at tag 2.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SSoulMerge")]
    public class C2SSoulMerge : IExtensible
    {
        /// <summary>
        /// protobuf-net fills the readonly list in place. The list is not packed, so each id
        /// repeats key byte 8, and an empty list adds nothing.
        /// </summary>
        private readonly List<long> _merge_souls = new List<long>();
        [ProtoMember(1, Name=@"merge_souls", DataFormat = DataFormat.TwosComplement)]
        public List<long> merge_souls
        {
            get { return _merge_souls; }
        }
	
        private long _item_id;
        /// <summary>
        /// item_id is skipped on write while it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
