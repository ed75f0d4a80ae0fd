/*
 * Holds a server-to-client message with description and title strings, a left_second int, and a
 * repeated list of PBChargeShop entries. Fields are numbered 1 to 4 in name order, and any value
 * equal to its default ("" or 0) is left off the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChargeShop")]
    public partial class S2CChargeShop : global::ProtoBuf.IExtensible
    {
        public S2CChargeShop() {}

        /// <summary>
        /// An empty description is not written and reads back as "".
        /// </summary>
        private string _description = "";
        [ProtoMember(1, IsRequired = false, Name=@"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// A left_second of 0 is omitted, so it cannot be told apart from a missing field.
        /// </summary>
        private int _left_second = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }

        /// <summary>
        /// Field 3 is repeated; each PBChargeShop is a sub-message appended into this read-only
        /// list on read.
        /// </summary>
        private readonly List<PBChargeShop> _shop_item = new List<PBChargeShop>();
        [ProtoMember(3, Name=@"shop_item", DataFormat = DataFormat.Default)]
        public List<PBChargeShop> shop_item
        {
            get { return _shop_item; }
        }

        /// <summary>
        /// Same default rule as description.
        /// </summary>
        private string _title = "";
        [ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
