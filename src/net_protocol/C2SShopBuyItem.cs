/*
 * Protobuf message with a required int item_id at tag 1 and a required count at tag 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SShopBuyItem")]
    public class C2SShopBuyItem : IExtensible
    {
        private int _item_id;
        [ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
	
        private int _count;
        /// <summary>
        /// count is required, so it is written even at 0. Nothing here checks that it is positive,
        /// and a negative count encodes as a 10-byte varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = DataFormat.TwosComplement)]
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
