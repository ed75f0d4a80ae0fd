/*
 * Protocol message holding a login request: identity strings, device details, a password, an
 * integer user_type and a client version. protobuf-net writes each string as a length-delimited
 * UTF-8 field and user_type as a varint, numbered 1 to 9 in the order shown. Every field is
 * optional. Any field left at its default is omitted, and the reader sees that same default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SAuth")]
    public partial class C2SAuth : global::ProtoBuf.IExtensible
    {
        public C2SAuth() {}

        /// <summary>
        /// Field numbers are the wire contract; changing or reusing one breaks reading by any peer
        /// built on the old numbering.
        /// </summary>
        private string _aid = "";
        [ProtoMember(1, IsRequired = false, Name=@"aid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string aid
        {
            get { return _aid; }
            set { _aid = value; }
        }

        private string _device = "";
        [ProtoMember(2, IsRequired = false, Name=@"device", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string device
        {
            get { return _device; }
            set { _device = value; }
        }

        private string _extended = "";
        [ProtoMember(3, IsRequired = false, Name=@"extended", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extended
        {
            get { return _extended; }
            set { _extended = value; }
        }

        private string _mac = "";
        [ProtoMember(4, IsRequired = false, Name=@"mac", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private string _password = "";
        [ProtoMember(5, IsRequired = false, Name=@"password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _udid = "";
        [ProtoMember(6, IsRequired = false, Name=@"udid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }

        private string _user_name = "";
        [ProtoMember(7, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        /// <summary>
        /// user_type is the only non-string field here and is sent as a varint; zero is its default
        /// and is never sent.
        /// </summary>
        private int _user_type = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"user_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        /// <summary>
        /// version is field 9; a field added later must take a number that has not been used
        /// before.
        /// </summary>
        private string _version = "";
        [ProtoMember(9, IsRequired = false, Name=@"version", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Stores fields that this class has no property for, so a message from a newer peer keeps
        /// them when it is written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
