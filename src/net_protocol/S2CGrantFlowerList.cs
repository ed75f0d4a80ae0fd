using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGrantFlowerList")]
    public partial class S2CGrantFlowerList : global::ProtoBuf.IExtensible
    {
        public S2CGrantFlowerList() {}

        /// <summary>
        /// An int flag; 0 is the default and is not written, so the receiver cannot tell an unset
        /// flag from 0.
        /// </summary>
        private int _forbid_flag = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"forbid_flag", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int forbid_flag
        {
            get { return _forbid_flag; }
            set { _forbid_flag = value; }
        }

        /// <summary>
        /// Each item is written as a nested message in list order, and deserialization appends into
        /// this list, which is never null.
        /// </summary>
        private readonly List<S2CGrantFlowerItem> _item = new List<S2CGrantFlowerItem>();
        [ProtoMember(2, Name=@"item", DataFormat = DataFormat.Default)]
        public List<S2CGrantFlowerItem> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
