/*
 * Holds a server-to-client message carrying a nested PBAchievement as field 1 and a role_name
 * string as field 2, both optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBroadcastAchi")]
    public partial class S2CBroadcastAchi : global::ProtoBuf.IExtensible
    {
        public S2CBroadcastAchi() {}

        /// <summary>
        /// Null by default, and a null value is not written, so a reader gets null when the sender
        /// left it out and must check before using it.
        /// </summary>
        private PBAchievement _achievement = null;
        [ProtoMember(1, IsRequired = false, Name=@"achievement", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBAchievement achievement
        {
            get { return _achievement; }
            set { _achievement = value; }
        }

        /// <summary>
        /// Defaults to "" rather than null; an empty name is left off the wire and reads back as
        /// "".
        /// </summary>
        private string _role_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
