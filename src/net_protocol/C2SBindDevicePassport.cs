/*
 * Protocol message for binding a device passport. It carries old and new credential strings, a
 * mail string, and the numeric user id and user type. Strings go out length-delimited and the two
 * numbers as varints. Any field still at its default is omitted from the encoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SBindDevicePassport")]
    public partial class C2SBindDevicePassport : global::ProtoBuf.IExtensible
    {
        public C2SBindDevicePassport() {}

        private string _mail = "";
        [ProtoMember(1, IsRequired = false, Name=@"mail", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mail
        {
            get { return _mail; }
            set { _mail = value; }
        }

        /// <summary>
        /// A reader cannot tell an absent string field from an empty one, since both end up as the
        /// empty-string initializer.
        /// </summary>
        private string _old_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"old_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_name
        {
            get { return _old_name; }
            set { _old_name = value; }
        }

        private string _old_pwd = "";
        [ProtoMember(3, IsRequired = false, Name=@"old_pwd", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_pwd
        {
            get { return _old_pwd; }
            set { _old_pwd = value; }
        }

        private string _passport_name = "";
        [ProtoMember(4, IsRequired = false, Name=@"passport_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string passport_name
        {
            get { return _passport_name; }
            set { _passport_name = value; }
        }

        private string _pwd = "";
        [ProtoMember(5, IsRequired = false, Name=@"pwd", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// user_id is 64-bit. TwosComplement keeps it a plain varint, so ids up to 127 take one
        /// byte and any negative id takes ten.
        /// </summary>
        private long _user_id = default(long);
        [ProtoMember(6, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private int _user_type = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"user_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        /// <summary>
        /// Unknown fields read from the wire land here and are written back out on the next
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
