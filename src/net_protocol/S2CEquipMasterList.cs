/*
 * Defines a protobuf-net message with a repeated S2CEquipMasterItem list as field 1 and an int
 * resonanceLevel as field 2. The serializer reads and writes both through the properties below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipMasterList")]
    public partial class S2CEquipMasterList : global::ProtoBuf.IExtensible
    {
        public S2CEquipMasterList() {}

        /// <summary>
        /// The list is never null and has no setter, so deserialization adds items to this same
        /// list. Merging into an instance that already has items appends to them.
        /// </summary>
        private readonly List<S2CEquipMasterItem> _items = new List<S2CEquipMasterItem>();
        [ProtoMember(1, Name=@"items", DataFormat = DataFormat.Default)]
        public List<S2CEquipMasterItem> items
        {
            get { return _items; }
        }

        private int _resonanceLevel = default(int);
        /// <summary>
        /// Zero equals the declared default and is not written, so a receiver cannot tell a zero
        /// level from an absent one.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"resonanceLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int resonanceLevel
        {
            get { return _resonanceLevel; }
            set { _resonanceLevel = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
