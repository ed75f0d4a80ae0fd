/*
 * A protobuf message with six optional fields under tags 1 to 6: ints bind, isGM and user_type, a
 * long user_id, and strings password and user_name. Each property only stores and returns its
 * value with no validation or transformation, so every field holds exactly what the sender wrote.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPassport")]
    public partial class S2CPassport : global::ProtoBuf.IExtensible
    {
        public S2CPassport() {}

        /// <summary>
        /// Tag 1. Any int round-trips, and 0 is omitted.
        /// </summary>
        private int _bind = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"bind", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bind
        {
            get { return _bind; }
            set { _bind = value; }
        }

        /// <summary>
        /// isGM is an int rather than a bool, so any value, not only 0 or 1, round-trips unchanged.
        /// The default 0 is omitted.
        /// </summary>
        private int _isGM = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"isGM", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isGM
        {
            get { return _isGM; }
            set { _isGM = value; }
        }

        /// <summary>
        /// Tag 3 is a length-prefixed UTF-8 string. It starts as "" and is not written while it
        /// equals the default.
        /// </summary>
        private string _password = "";
        [ProtoMember(3, IsRequired = false, Name=@"password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// A long under TwosComplement varint encoding. 2^31 fits in five bytes, while 2^35 needs
        /// 36 bits and so six bytes, and a negative id takes ten.
        /// </summary>
        private long _user_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// Tag 5 is a string with the same default skipping as password.
        /// </summary>
        private string _user_name = "";
        [ProtoMember(5, IsRequired = false, Name=@"user_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }

        /// <summary>
        /// Tag 6 is an int whose default of 0 is not written.
        /// </summary>
        private int _user_type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"user_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_type
        {
            get { return _user_type; }
            set { _user_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
