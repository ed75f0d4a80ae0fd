/*
 * Holds a 64-bit damage value, an int rank and a role name string as a protobuf message with tags
 * 1 to 3. protobuf-net leaves off the wire any value equal to its declared default, which is zero
 * or the empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBDamageRank")]
    public partial class PBDamageRank : global::ProtoBuf.IExtensible
    {
        public PBDamageRank() {}

        /// <summary>
        /// This field is a long while rank is an int. Its varint can take up to ten bytes, and both
        /// ends must agree that tag 1 is 64 bits wide.
        /// </summary>
        private long _damage = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"damage", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        private int _rank = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// Starts as the empty string to match DefaultValue. An unset name is therefore not
        /// written, and a fresh instance returns an empty string rather than null.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
