/*
 * Request carrying two scene names as strings and an int status under tags 1 to 3. Empty strings
 * and a zero status match their defaults and are not written. A receiver therefore gets "" or 0
 * for anything omitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SLagCheck")]
    public partial class C2SLagCheck : global::ProtoBuf.IExtensible
    {
        public C2SLagCheck() {}

        /// <summary>
        /// Initialised to "" so a new message returns an empty string, not null.
        /// </summary>
        private string _curr_scene = "";
        /// <summary>
        /// Strings are written as length-prefixed UTF-8 under key byte 0x0A.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"curr_scene", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string curr_scene
        {
            get { return _curr_scene; }
            set { _curr_scene = value; }
        }

        private string _next_scene = "";
        /// <summary>
        /// next_scene uses key byte 0x12, and "" is omitted.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"next_scene", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string next_scene
        {
            get { return _next_scene; }
            set { _next_scene = value; }
        }

        private int _status = default(int);
        /// <summary>
        /// A status of 1 encodes as 0x18 0x01.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
