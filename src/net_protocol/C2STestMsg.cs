/*
 * Defines a protobuf-net message that carries a required command string under tag 1 and a repeated
 * list of string parameters under tag 2.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2STestMsg")]
    public class C2STestMsg : IExtensible
    {
        private string _command;
        [ProtoMember(1, IsRequired = true, Name=@"command", DataFormat = DataFormat.Default)]
        public string command
        {
            get { return _command; }
            set { _command = value; }
        }
        /// <summary>
        /// The list is created here and exposed without a setter, so deserialization adds to this
        /// instance; an empty list writes nothing for tag 2.
        /// </summary>
        private readonly List<string> _command_params = new List<string>();
        [ProtoMember(2, Name=@"command_params", DataFormat = DataFormat.Default)]
        public List<string> command_params
        {
            get { return _command_params; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
