/*
 * Protobuf message carrying two required counts, currentGroupNum and currentLostNum, as int
 * varints at tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomInfoSyn")]
    public class C2SRooomInfoSyn : IExtensible
    {
        private int _currentGroupNum;
        [ProtoMember(1, IsRequired = true, Name=@"currentGroupNum", DataFormat = DataFormat.TwosComplement)]
        public int currentGroupNum
        {
            get { return _currentGroupNum; }
            set { _currentGroupNum = value; }
        }
	
        private int _currentLostNum;
        /// <summary>
        /// Both fields are required, so a message with values 3 and 1 is exactly four bytes: 8, 3,
        /// 16, 1.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"currentLostNum", DataFormat = DataFormat.TwosComplement)]
        public int currentLostNum
        {
            get { return _currentLostNum; }
            set { _currentLostNum = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
