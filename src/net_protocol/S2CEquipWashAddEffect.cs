/*
 * Defines a message with a 64-bit item_id (tag 1) and a 32-bit pro_id (tag 2), both optional
 * varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipWashAddEffect")]
    public partial class S2CEquipWashAddEffect : global::ProtoBuf.IExtensible
    {
        public S2CEquipWashAddEffect() {}

        /// <summary>
        /// A long varint uses up to ten bytes: an id of 300 needs two bytes, and zero is not
        /// written at all.
        /// </summary>
        private long _item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Zero is omitted here as it is for item_id. A reader therefore sees 0 both when the
        /// sender set 0 and when it never set the field.
        /// </summary>
        private int _pro_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pro_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pro_id
        {
            get { return _pro_id; }
            set { _pro_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
