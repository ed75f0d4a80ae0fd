/*
 * Holds two ints, level and pos, under tags 1 and 2 for protobuf-net, keeping unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipMasterItem")]
    public partial class S2CEquipMasterItem : global::ProtoBuf.IExtensible
    {
        public S2CEquipMasterItem() {}

        private int _level = default(int);
        /// <summary>
        /// Varint keyed 0x08; a level of 0 is omitted and reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _pos = default(int);
        /// <summary>
        /// Key byte is (2 &lt;&lt; 3) | 0 = 0x10: the field number shifted left three bits, with
        /// wire type 0 for varint.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
