/*
 * Sends a mail body and an int type to the client; both fields are optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSendMail")]
    public partial class S2CSendMail : global::ProtoBuf.IExtensible
    {
        public S2CSendMail() {}

        /// <summary>
        /// Sent as length-prefixed UTF-8 when not empty. It starts as an empty string, so reading a
        /// message without field 1 leaves it empty rather than null.
        /// </summary>
        private string _body = "";
        [ProtoMember(1, IsRequired = false, Name=@"body", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// A zero type is the default and is not sent.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
