/*
 * Describes one player in a convoy as eight fields: convoy_id, convoy_obj, left_time, role_id,
 * role_level, role_name, state and wrest_count. protobuf-net reads and writes them by tag, and the
 * class holds values only, with no logic between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBConvoyPlayer")]
    public partial class PBConvoyPlayer : global::ProtoBuf.IExtensible
    {
        public PBConvoyPlayer() {}

        private int _convoy_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"convoy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int convoy_id
        {
            get { return _convoy_id; }
            set { _convoy_id = value; }
        }

        private int _convoy_obj = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"convoy_obj", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int convoy_obj
        {
            get { return _convoy_obj; }
            set { _convoy_obj = value; }
        }

        /// <summary>
        /// left_time is just a stored int. It does not count down on its own, so it is only as
        /// current as the last message decoded into this object.
        /// </summary>
        private int _left_time = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        /// <summary>
        /// role_id is the only long here, so ids beyond the int range fit only in this field.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private int _role_level = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"role_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int role_level
        {
            get { return _role_level; }
            set { _role_level = value; }
        }

        private string _role_name = "";
        [ProtoMember(6, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        /// <summary>
        /// state is a bare int with no enum or range check limiting it, and 0 is the default that
        /// is never written.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// wrest_count uses the last tag, 8. A new field needs a new tag, since reusing one would
        /// let older readers misread it.
        /// </summary>
        private int _wrest_count = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"wrest_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wrest_count
        {
            get { return _wrest_count; }
            set { _wrest_count = value; }
        }

        /// <summary>
        /// Keeps fields with tags not declared here, so re-encoding this object does not drop them.
        /// It is created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
