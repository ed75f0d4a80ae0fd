/*
 * Describes a role as a protobuf message that protobuf-net serializes from the attributed
 * properties. Every property simply stores and returns its field. The wire shape is set by field
 * numbers 1 to 6 and their formats, so changing a number or a format breaks compatibility with
 * peers. Values equal to their defaults are left off the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBSeizeRoleInfo")]
    public partial class PBSeizeRoleInfo : global::ProtoBuf.IExtensible
    {
        public PBSeizeRoleInfo() {}

        private int _combatPower = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combatPower", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combatPower
        {
            get { return _combatPower; }
            set { _combatPower = value; }
        }

        private int _occupation = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        private int _rate = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"rate", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// roleId is a 64-bit varint. Under TwosComplement a negative value encodes to ten bytes,
        /// while small positive ids take one or two; for example, 300 takes two bytes.
        /// </summary>
        private long _roleId = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private int _roleLevel = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"roleLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int roleLevel
        {
            get { return _roleLevel; }
            set { _roleLevel = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so an absent field reads back as empty. The
        /// setter still accepts null, and the getter then returns null.
        /// </summary>
        private string _roleName = "";
        [ProtoMember(6, IsRequired = false, Name=@"roleName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
