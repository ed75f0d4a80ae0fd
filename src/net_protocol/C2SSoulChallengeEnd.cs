/*
 * Protobuf message with one required int, success, at tag 1. It is an int rather than a bool and
 * is sent even when 0, giving bytes 8 and 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SSoulChallengeEnd")]
    public class C2SSoulChallengeEnd : IExtensible
    {
        private int _success;
        [ProtoMember(1, IsRequired = true, Name=@"success", DataFormat = DataFormat.TwosComplement)]
        public int success
        {
            get { return _success; }
            set { _success = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
