/*
 * Protobuf message with a required name string at tag 1 and an optional intro string at tag 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SGangCreate")]
    public class C2SGangCreate : IExtensible
    {
        private string _name;
        [ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
	
        /// <summary>
        /// intro starts as "" so an unset value reads as empty rather than null. The matching
        /// DefaultValue lets protobuf-net skip writing it while it is still "".
        /// </summary>
        private string _intro = "";
        [ProtoMember(2, IsRequired = false, Name=@"intro", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string intro
        {
            get { return _intro; }
            set { _intro = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
