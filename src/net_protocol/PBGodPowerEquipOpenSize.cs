/*
 * Sends just two integers, with the same names as the group and open_size pair that
 * PBGodPowerEquip also carries, as a compact protobuf message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGodPowerEquipOpenSize")]
    public partial class PBGodPowerEquipOpenSize : global::ProtoBuf.IExtensible
    {
        public PBGodPowerEquipOpenSize() {}

        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// open_size is tag 2 here but tag 3 in PBGodPowerEquip, so the two messages cannot be
        /// parsed as each other even though the field names agree. Zero is omitted and reads back
        /// as zero.
        /// </summary>
        private int _open_size = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"open_size", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open_size
        {
            get { return _open_size; }
            set { _open_size = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
