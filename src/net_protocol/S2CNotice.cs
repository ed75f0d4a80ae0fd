/*
 * A protobuf message with a message_id, an ordered list of string params and an int type. The
 * param list is filled in wire order, so index i of the list holds the i-th string sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CNotice")]
    public partial class S2CNotice : global::ProtoBuf.IExtensible
    {
        public S2CNotice() {}

        private int _message_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"message_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int message_id
        {
            get { return _message_id; }
            set { _message_id = value; }
        }

        /// <summary>
        /// Getter-only and readonly: callers add to the list rather than replace it. An empty list
        /// puts nothing on the wire, and duplicate strings stay as separate entries.
        /// </summary>
        private readonly List<string> _param = new List<string>();
        [ProtoMember(2, Name=@"param", DataFormat = DataFormat.Default)]
        public List<string> param
        {
            get { return _param; }
        }

        /// <summary>
        /// Tag 3 is the field's wire identity regardless of where it is declared in the class. A
        /// type of 0 is omitted when written.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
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
