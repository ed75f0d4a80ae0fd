/*
 * Holds an int, a float and two strings under tags 1 to 4 for protobuf-net; fields equal to their
 * defaults are omitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConsumeRankData")]
    public partial class S2CConsumeRankData : global::ProtoBuf.IExtensible
    {
        public S2CConsumeRankData() {}

        private int _idx = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"idx", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int idx
        {
            get { return _idx; }
            set { _idx = value; }
        }

        private float _point = default(float);
        /// <summary>
        /// FixedSize puts the float in four bytes after key 0x15, whatever its value; 0.0 equals
        /// the default and is skipped, and precision is that of a 32-bit float.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// Strings start as empty rather than null, so readers get an empty string when tag 3 is
        /// absent; an empty string is not written.
        /// </summary>
        private string _rolename = "";
        [ProtoMember(3, IsRequired = false, Name=@"rolename", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string rolename
        {
            get { return _rolename; }
            set { _rolename = value; }
        }

        private string _servername = "";
        /// <summary>
        /// Sent as UTF-8 with a length prefix, key 0x22.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"servername", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string servername
        {
            get { return _servername; }
            set { _servername = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
