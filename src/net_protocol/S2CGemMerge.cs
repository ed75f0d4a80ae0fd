using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGemMerge")]
    public partial class S2CGemMerge : global::ProtoBuf.IExtensible
    {
        public S2CGemMerge() {}

        /// <summary>
        /// Tag 1 holds the count and tag 2 holds the id. Swapping the tags would make peers read
        /// the count as the id.
        /// </summary>
        private int _item_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"item_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }

        /// <summary>
        /// 0 is the default for both fields and is not written, so an item id of 0 and a missing
        /// one read back the same.
        /// </summary>
        private int _item_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
