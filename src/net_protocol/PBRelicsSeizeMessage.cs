/*
 * Records one relic seize log entry: an attack flag, a 64-bit log time, a relic id, the seize
 * role's level and name, and a type, on tags 1 to 6. All fields are optional with zero or empty
 * defaults that are not written, and the integer fields use varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRelicsSeizeMessage")]
    public partial class PBRelicsSeizeMessage : global::ProtoBuf.IExtensible
    {
        public PBRelicsSeizeMessage() {}

        /// <summary>
        /// Stored as an int, not a bool. Only zero gets the skip-on-default treatment, so values 1
        /// and 2 are both sent and stay distinct.
        /// </summary>
        private int _isAttack = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"isAttack", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isAttack
        {
            get { return _isAttack; }
            set { _isAttack = value; }
        }

        /// <summary>
        /// A 64-bit field, so it can hold values beyond int range; this contract does not fix the
        /// unit or epoch. A zero time is omitted on write.
        /// </summary>
        private long _logTime = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"logTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long logTime
        {
            get { return _logTime; }
            set { _logTime = value; }
        }

        private int _relicId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"relicId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int relicId
        {
            get { return _relicId; }
            set { _relicId = value; }
        }

        private int _seizeRoleLevel = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"seizeRoleLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seizeRoleLevel
        {
            get { return _seizeRoleLevel; }
            set { _seizeRoleLevel = value; }
        }

        /// <summary>
        /// Empty by default rather than null. An empty name is not serialized.
        /// </summary>
        private string _seizeRoleName = "";
        [ProtoMember(5, IsRequired = false, Name=@"seizeRoleName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string seizeRoleName
        {
            get { return _seizeRoleName; }
            set { _seizeRoleName = value; }
        }

        /// <summary>
        /// A raw int with no enum mapping, so any value a peer sends decodes unchanged.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
