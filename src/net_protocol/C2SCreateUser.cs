/*
 * Protocol message for creating an account, carrying identity and device strings, a password, a
 * user type and the client version as optional fields 1 to 7. Strings are length-delimited UTF-8
 * and user_type is a varint. Any field left at its default is omitted and read back as that
 * default. Its properties overlap C2SAuth, but the field numbers differ, so bytes of one cannot be
 * read as the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SCreateUser")]
    public partial class C2SCreateUser : global::ProtoBuf.IExtensible
    {
        public C2SCreateUser() {}

        /// <summary>
        /// aid is field 1 here and in C2SAuth; mac, password, udid and the rest sit at different
        /// numbers in the two messages.
        /// </summary>
        private string _aid = "";
        [ProtoMember(1, IsRequired = false, Name=@"aid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string aid
        {
            get { return _aid; }
            set { _aid = value; }
        }

        private string _mac = "";
        [ProtoMember(2, IsRequired = false, Name=@"mac", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }

        private string _password = "";
        [ProtoMember(3, IsRequired = false, Name=@"password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _udid = "";
        [ProtoMember(4, IsRequired = false, Name=@"udid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }

        private string _user_name = "";
        [ProtoMember(5, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        /// <summary>
        /// user_type is field 6 here but field 8 in C2SAuth; code that copies between the two must
        /// go by property, not by field number.
        /// </summary>
        private int _user_type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"user_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        private string _version = "";
        [ProtoMember(7, IsRequired = false, Name=@"version", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Holds fields this class does not declare, so they survive a round trip through it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
