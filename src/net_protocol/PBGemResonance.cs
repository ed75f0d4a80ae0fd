/*
 * Sends two integer fields as one small protobuf message. With group 3 and level 7 the encoding is
 * the four bytes 08 03 10 07, and with both zero it is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGemResonance")]
    public partial class PBGemResonance : global::ProtoBuf.IExtensible
    {
        public PBGemResonance() {}

        /// <summary>
        /// Tags 1 and 2 are what identify these values on the wire. The property names may change
        /// freely, but renumbering the tags breaks exchange with existing peers.
        /// </summary>
        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
