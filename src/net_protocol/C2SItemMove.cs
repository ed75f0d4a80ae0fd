/*
 * Request moving an item identified by a 64-bit id to a target slot, sent as varints under tags 1
 * and 2. Zero values are omitted from the stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SItemMove")]
    public partial class C2SItemMove : global::ProtoBuf.IExtensible
    {
        public C2SItemMove() {}

        private long _item_id = default(long);
        /// <summary>
        /// The long id is a varint under key 0x08. An id of 300 becomes 0x08 0xAC 0x02.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private int _target_slot = default(int);
        /// <summary>
        /// target_slot uses key 0x10, so slot 0 is not sent and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"target_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int target_slot
        {
            get { return _target_slot; }
            set { _target_slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
