/*
 * Protobuf message with one required int, shopItemId at tag 1, which is written even when zero.
 * Unknown fields read alongside it land in the extension object.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SOffshopBuy")]
    public class C2SOffshopBuy : IExtensible
    {
        private int _shopItemId;
        [ProtoMember(1, IsRequired = true, Name=@"shopItemId", DataFormat = DataFormat.TwosComplement)]
        public int shopItemId
        {
            get { return _shopItemId; }
            set { _shopItemId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
