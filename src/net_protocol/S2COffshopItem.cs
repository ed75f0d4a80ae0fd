/*
 * Describes one entry with six optional int fields and one string field under tags 1 to 7. The
 * ints use varint TwosComplement encoding, and any field left at its default is skipped, so an
 * instance with only itemId set writes just tag 4. Nothing here checks fields against each other;
 * cost and costType, for example, are stored independently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2COffshopItem")]
    public partial class S2COffshopItem : global::ProtoBuf.IExtensible
    {
        public S2COffshopItem() {}

        /// <summary>
        /// A varint int whose default of 0 is not sent.
        /// </summary>
        private int _bought_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"bought_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bought_count
        {
            get { return _bought_count; }
            set { _bought_count = value; }
        }

        /// <summary>
        /// The type allows negative values, and -1 would encode as ten bytes. A cost of 300 takes
        /// two bytes after the tag (0xAC 0x02).
        /// </summary>
        private int _cost = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"cost", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private int _costType = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"costType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int costType
        {
            get { return _costType; }
            set { _costType = value; }
        }

        /// <summary>
        /// Tag 4. Readers get 0 whenever the sender left it out.
        /// </summary>
        private int _itemId = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"itemId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// Tag 5, stored as a plain int with no range check. 0 is omitted.
        /// </summary>
        private int _limited_role = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"limited_role", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int limited_role
        {
            get { return _limited_role; }
            set { _limited_role = value; }
        }

        /// <summary>
        /// Tag 6, with the same default skipping as the other ints.
        /// </summary>
        private int _store = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"store", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int store
        {
            get { return _store; }
            set { _store = value; }
        }

        /// <summary>
        /// Unlike the other fields, this is a string under tag 7, written as length-prefixed UTF-8.
        /// It starts as "", so the getter returns null only if a caller assigns null.
        /// </summary>
        private string _type = "";
        [ProtoMember(7, IsRequired = false, Name=@"type", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps fields with tags outside 1 to 7 that arrive on the wire, so they are written back
        /// out. The storage is allocated only on request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
