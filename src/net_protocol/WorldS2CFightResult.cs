/*
 * Carries a fight outcome as a protobuf-net message: two int codes, a long id, several name and
 * server strings for the fighters, and a score offset, each a plain property over its field under
 * wire numbers 1 to 10. Every field is optional and is left out of the output when it equals its
 * default, so a reader gets 0 or an empty string for anything not sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"WorldS2CFightResult")]
    public partial class WorldS2CFightResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A new message has every number at 0 and every string empty, which is also what a field
        /// keeps when it was not on the wire.
        /// </summary>
        public WorldS2CFightResult() {}

        private int _kind = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"kind", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        /// <summary>
        /// The setter accepts null as given and the getter then returns null; protobuf-net writes
        /// no field for a null string, just as it writes none for an empty one.
        /// </summary>
        private string _left2Name = "";
        [ProtoMember(2, IsRequired = false, Name=@"left2Name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string left2Name
        {
            get { return _left2Name; }
            set { _left2Name = value; }
        }

        private string _left2Server = "";
        [ProtoMember(3, IsRequired = false, Name=@"left2Server", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string left2Server
        {
            get { return _left2Server; }
            set { _left2Server = value; }
        }

        private int _result = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private long _right1_id = default(long);
        /// <summary>
        /// TwosComplement on a long is a plain 64-bit varint: a small positive id takes a few
        /// bytes, a negative id takes ten.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"right1_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long right1_id
        {
            get { return _right1_id; }
            set { _right1_id = value; }
        }

        private string _right1Name = "";
        [ProtoMember(6, IsRequired = false, Name=@"right1Name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string right1Name
        {
            get { return _right1Name; }
            set { _right1Name = value; }
        }

        private string _right1Server = "";
        [ProtoMember(7, IsRequired = false, Name=@"right1Server", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string right1Server
        {
            get { return _right1Server; }
            set { _right1Server = value; }
        }

        private string _right2Name = "";
        [ProtoMember(8, IsRequired = false, Name=@"right2Name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string right2Name
        {
            get { return _right2Name; }
            set { _right2Name = value; }
        }

        private string _right2Server = "";
        [ProtoMember(9, IsRequired = false, Name=@"right2Server", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string right2Server
        {
            get { return _right2Server; }
            set { _right2Server = value; }
        }

        private int _score_offset = default(int);
        /// <summary>
        /// A negative offset is written as a ten-byte varint, because TwosComplement does not
        /// zig-zag encode.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name=@"score_offset", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score_offset
        {
            get { return _score_offset; }
            set { _score_offset = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
