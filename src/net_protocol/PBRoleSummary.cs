/*
 * Summarizes one role: a name-binding flag, creation time, level, occupation, a 64-bit role id and
 * a name, on tags 1 to 6. Each field is optional and is dropped on write when it equals its zero
 * or empty default. A default-constructed instance with no kept unknown fields therefore
 * serializes to nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRoleSummary")]
    public partial class PBRoleSummary : global::ProtoBuf.IExtensible
    {
        public PBRoleSummary() {}

        /// <summary>
        /// An int flag rather than a bool, so any non-zero value is written as-is.
        /// </summary>
        private int _bind_name_flag = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"bind_name_flag", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bind_name_flag
        {
            get { return _bind_name_flag; }
            set { _bind_name_flag = value; }
        }

        /// <summary>
        /// A long, so it fits values past int range. Zero is the default and is not sent.
        /// </summary>
        private long _create_time = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"create_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _occupation = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        /// <summary>
        /// role_id is 64-bit while level and occupation are 32-bit. Code that narrows it to int
        /// would truncate large ids.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(5, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Starts empty rather than null. An empty name equals the default and is omitted on write.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(6, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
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
