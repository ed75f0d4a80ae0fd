/*
 * Carries six integer fields as one protobuf message through protobuf-net, each optional with a
 * zero default. Values are written in tag order from 1 to 6. Unknown tags from a sender with more
 * fields are kept in the extension object rather than dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGodSoul")]
    public partial class PBGodSoul : global::ProtoBuf.IExtensible
    {
        public PBGodSoul() {}

        /// <summary>
        /// Tag 1 uses the header 0x08. TwosComplement means a plain varint, so a value like -1
        /// costs ten bytes, where a zigzag format would cost one.
        /// </summary>
        private int _element = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"element", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int element
        {
            get { return _element; }
            set { _element = value; }
        }

        private int _god_soul_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"god_soul_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int god_soul_id
        {
            get { return _god_soul_id; }
            set { _god_soul_id = value; }
        }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _pos = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Tags 5 and 6 use the headers 0x28 and 0x30. With rare_value 2 and soul_value 150 they
        /// encode as 28 02 30 96 01.
        /// </summary>
        private int _rare_value = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"rare_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rare_value
        {
            get { return _rare_value; }
            set { _rare_value = value; }
        }

        private int _soul_value = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"soul_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int soul_value
        {
            get { return _soul_value; }
            set { _soul_value = value; }
        }

        /// <summary>
        /// Created lazily by GetExtensionObject when createIfMissing is true; until then it stays
        /// null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
