/*
 * Protobuf message holding a user_id and two string fields, old_pwd and new_pwd. All three are
 * marked required, so protobuf-net writes each one on every serialize. Tags 1 to 3 fix the wire
 * layout and must match the peer's schema.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SChgPwd")]
    public class C2SChgPwd : IExtensible
    {
        private long _user_id;
        [ProtoMember(1, IsRequired = true, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
	
        private string _old_pwd;
        /// <summary>
        /// DataFormat.Default on a string means length-prefixed UTF-8, so old_pwd at tag 2 starts
        /// with key byte 18, which is (2 &lt;&lt; 3) | 2 for the length-delimited wire type.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"old_pwd", DataFormat = DataFormat.Default)]
        public string old_pwd
        {
            get { return _old_pwd; }
            set { _old_pwd = value; }
        }
	
        private string _new_pwd;
        [ProtoMember(3, IsRequired = true, Name=@"new_pwd", DataFormat = DataFormat.Default)]
        public string new_pwd
        {
            get { return _new_pwd; }
            set { _new_pwd = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
