/*
 * Protobuf message with one required int, awardIndex, at tag 1, which is always written. An index
 * of 0 still sends bytes 8 and 0, and unknown fields read in are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2STLAwardGet")]
    public class C2STLAwardGet : IExtensible
    {
        private int _awardIndex;
        [ProtoMember(1, IsRequired = true, Name=@"awardIndex", DataFormat = DataFormat.TwosComplement)]
        public int awardIndex
        {
            get { return _awardIndex; }
            set { _awardIndex = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
