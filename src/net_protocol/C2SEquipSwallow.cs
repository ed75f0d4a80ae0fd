/*
 * Defines a protobuf-net message with a long field and three int fields under tags 1 to 4. The
 * serializer reads and writes it through the attributes alone, and the class holds no logic beyond
 * storing values. Tags 2 and 3 are required and always sent; tags 1 and 4 are optional.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"C2SEquipSwallow")]
    public class C2SEquipSwallow : IExtensible
    {
        private long _equip_item_id;
        private int _equip_type;
        private int _type;
        private int _item_index;

        /// <summary>
        /// Keeps fields read from the wire that have no member here, so they are written back out;
        /// Extensible creates it only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Optional with default 0: a value of 0 is left off the wire, and an absent tag reads back
        /// as 0.
        /// </summary>
        [DefaultValue(default(long)), ProtoMember(1, IsRequired = false, Name = @"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"equip_type", DataFormat = DataFormat.TwosComplement)]
        public int equip_type
        {
            get { return _equip_type; }
            set { _equip_type = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"item_index", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int item_index
        {
            get { return _item_index; }
            set { _item_index = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
