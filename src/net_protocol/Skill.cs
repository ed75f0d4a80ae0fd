/*
 * Carries three int fields, level, pos and skill_id, as protobuf fields 1 to 3 for protobuf-net.
 * Each is varint-encoded, omitted when it is 0, and reads back as 0 when absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"Skill")]
    public partial class Skill : global::ProtoBuf.IExtensible
    {
        public Skill() {}

        /// <summary>
        /// Under TwosComplement a negative level is written as ten bytes, while values from 1 to
        /// 127 take one byte after the tag 0x08.
        /// </summary>
        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _pos = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Field 3 gets the tag byte 0x18, since a tag is the field number shifted left three bits
        /// combined with wire type 0.
        /// </summary>
        private int _skill_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
