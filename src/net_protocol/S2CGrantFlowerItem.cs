using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGrantFlowerItem")]
    public partial class S2CGrantFlowerItem : global::ProtoBuf.IExtensible
    {
        public S2CGrantFlowerItem() {}

        /// <summary>
        /// exp and flower_count are plain varint ints; 0 is the default and is not written.
        /// </summary>
        private int _exp = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _flower_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"flower_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int flower_count
        {
            get { return _flower_count; }
            set { _flower_count = value; }
        }

        /// <summary>
        /// A bool is written as varint 1 when true. False equals the default and is left out, so
        /// false and absent read back the same.
        /// </summary>
        private bool _grant = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"grant", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool grant
        {
            get { return _grant; }
            set { _grant = value; }
        }

        /// <summary>
        /// A long id; an id of 0 is left off the wire like the other defaults.
        /// </summary>
        private long _id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _is_got = default(bool);
        [ProtoMember(5, IsRequired = false, Name=@"is_got", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_got
        {
            get { return _is_got; }
            set { _is_got = value; }
        }

        /// <summary>
        /// Stored as an int, not a long, and this message does not fix its unit.
        /// </summary>
        private int _log_time = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"log_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int log_time
        {
            get { return _log_time; }
            set { _log_time = value; }
        }

        /// <summary>
        /// The friend's id and name are separate fields and nothing here links them, so one can be
        /// set without the other.
        /// </summary>
        private long _role_friend_id = default(long);
        [ProtoMember(7, IsRequired = false, Name=@"role_friend_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_friend_id
        {
            get { return _role_friend_id; }
            set { _role_friend_id = value; }
        }

        /// <summary>
        /// The trailing underscore belongs both to the property and to the Name given in
        /// ProtoMember. Binary encoding uses only tag 8, so renaming the property alone does not
        /// change the bytes.
        /// </summary>
        private string _role_friend_name_ = "";
        [ProtoMember(8, IsRequired = false, Name=@"role_friend_name_", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_friend_name_
        {
            get { return _role_friend_name_; }
            set { _role_friend_name_ = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
