/*
 * Holds a server-to-client message with description and title strings, a left_second int, and a
 * repeated list of PBActivityChargeCondition entries. This list is named item here but conditions
 * in S2CChargeChoice. Fields are numbered 1 to 4 in name order, and values equal to "" or 0 are
 * omitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CChargePerOrder")]
    public partial class S2CChargePerOrder : global::ProtoBuf.IExtensible
    {
        public S2CChargePerOrder() {}

        /// <summary>
        /// "" is the default, so an empty description is not sent and never reads back as null.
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
        /// Field 2 is repeated; the getter-only list is filled in place, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly List<PBActivityChargeCondition> _item = new List<PBActivityChargeCondition>();
        [ProtoMember(2, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBActivityChargeCondition> item
        {
            get { return _item; }
        }

        /// <summary>
        /// 0 is the default and is not written; a reader gets 0 for both absent and zero.
        /// </summary>
        private int _left_second = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }

        /// <summary>
        /// Field 4 follows the same rule as description.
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
        /// Keeps unknown fields so they round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
