/*
 * Pairs an integer id with a count in a protobuf-net message. S2CAwardshopShow and
 * S2CAwardshopShowBuyLevel use it as the element type of their award lists.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CAwardshopAward")]
    public partial class S2CAwardshopAward : IExtensible
    {
        private int _id = default(int);
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Optional with default 0: a count of 0 is left off the wire, and a payload that lacks tag
        /// 2 reads back as 0, so those two cases look the same to a reader.
        /// </summary>
        private int _count = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
