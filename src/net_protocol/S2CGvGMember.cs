/*
 * Describes one member entry with combat power, kill count, role id, role name and status as
 * protobuf-net fields 1 to 5; instances are nested inside the item list of S2CGvGGangOpen. Every
 * field is optional and dropped from the wire when it matches its default, which is zero or the
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGvGMember")]
    public partial class S2CGvGMember : global::ProtoBuf.IExtensible
    {
        public S2CGvGMember() {}

        private int _combat_power = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        private int _kill_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"kill_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kill_count
        {
            get { return _kill_count; }
            set { _kill_count = value; }
        }

        /// <summary>
        /// role_id is a long on tag 3, so it carries ids beyond int range; the varint for 1,000,000
        /// takes three bytes.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so a message with no tag 4 still yields a
        /// usable name; strings are written as length-prefixed UTF-8.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(4, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private int _status = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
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
