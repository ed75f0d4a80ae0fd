/*
 * Sends six integer fields as one protobuf message through protobuf-net. Each field is an optional
 * varint, sent only when nonzero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBHonorShopItem")]
    public partial class PBHonorShopItem : global::ProtoBuf.IExtensible
    {
        public PBHonorShopItem() {}

        /// <summary>
        /// Tag 1 uses the header 0x08. Like every int here, it is written as a sign-extended
        /// varint, so negative values take ten bytes.
        /// </summary>
        private int _chargeTime = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"chargeTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int chargeTime
        {
            get { return _chargeTime; }
            set { _chargeTime = value; }
        }

        private int _item_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// With item_id 5 and item_num 3, the two fields encode as 10 05 18 03. A count of zero is
        /// omitted and reads back as zero.
        /// </summary>
        private int _item_num = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"item_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_num
        {
            get { return _item_num; }
            set { _item_num = value; }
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
        /// Tag 5 uses the header 0x28. A value of 200 takes two bytes, C8 01, after the header.
        /// </summary>
        private int _price = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"price", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        /// <summary>
        /// Tag 6 uses the header 0x30 and is the last field written.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps tags this class does not declare, so re-serializing an instance that was read does
        /// not lose them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
