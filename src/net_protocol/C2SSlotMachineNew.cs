/*
 * Protobuf message whose single required field, op_code, is an int varint at tag 1. It is written
 * even when 0, so the smallest possible message is the two bytes 8 and 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SSlotMachineNew")]
    public class C2SSlotMachineNew : IExtensible
    {
        private int _op_code;
        [ProtoMember(1, IsRequired = true, Name=@"op_code", DataFormat = DataFormat.TwosComplement)]
        public int op_code
        {
            get { return _op_code; }
            set { _op_code = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
