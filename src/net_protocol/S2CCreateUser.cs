/*
 * Carries one string, user_name, as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCreateUser")]
    public partial class S2CCreateUser : global::ProtoBuf.IExtensible
    {
        public S2CCreateUser() {}

        /// <summary>
        /// Starts as empty, not null; an empty name is not written, so readers get an empty string
        /// when tag 1 is absent.
        /// </summary>
        private string _user_name = "";
        /// <summary>
        /// Length-prefixed UTF-8 keyed 0x0A.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
