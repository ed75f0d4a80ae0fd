/*
 * Holds an int id, three strings and an int state under tags 1 to 5 for protobuf-net; it is also
 * the element type of S2CEarlyActivityDataList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEarlyActivityData")]
    public partial class S2CEarlyActivityData : global::ProtoBuf.IExtensible
    {
        public S2CEarlyActivityData() {}

        private int _activityId = default(int);
        /// <summary>
        /// Varint keyed 0x08; an activityId of 0 is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"activityId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int activityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        private string _awards = "";
        /// <summary>
        /// awards is a plain string, not a list; any structure inside it is left to the code that
        /// reads it.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"awards", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string awards
        {
            get { return _awards; }
            set { _awards = value; }
        }

        private string _description = "";
        /// <summary>
        /// Strings default to empty, so an empty description is omitted and an absent one reads
        /// back as empty, not null.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        private int _state = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private string _title = "";
        /// <summary>
        /// Length-prefixed UTF-8 keyed 0x2A; the prefix is the byte count, so a title of 200 ASCII
        /// characters needs a two-byte prefix.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
