/*
 * Bundles several charge-related parts into one protobuf message: three optional nested messages,
 * a repeated PBActivityChargeInfo list and a help string, all read and written by protobuf-net.
 * Each nested message is independent, so a sender may fill any subset of them. Only the non-null
 * ones are written, and any that are not sent decode as null. The list always exists and starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CActivityChargeInfo")]
    public partial class S2CActivityChargeInfo : global::ProtoBuf.IExtensible
    {
        public S2CActivityChargeInfo() {}

        /// <summary>
        /// Null is the default, so readers must check charge_choice, charge_per_order and
        /// charge_shop before use. Each one is written only when it is set.
        /// </summary>
        private S2CChargeChoice _charge_choice = null;
        [ProtoMember(1, IsRequired = false, Name=@"charge_choice", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CChargeChoice charge_choice
        {
            get { return _charge_choice; }
            set { _charge_choice = value; }
        }

        /// <summary>
        /// Field 2 is repeated. Each element is a length-prefixed nested message, and elements are
        /// written in list order.
        /// </summary>
        private readonly List<PBActivityChargeInfo> _charge_info = new List<PBActivityChargeInfo>();
        [ProtoMember(2, Name=@"charge_info", DataFormat = DataFormat.Default)]
        public List<PBActivityChargeInfo> charge_info
        {
            get { return _charge_info; }
        }

        private S2CChargePerOrder _charge_per_order = null;
        [ProtoMember(3, IsRequired = false, Name=@"charge_per_order", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CChargePerOrder charge_per_order
        {
            get { return _charge_per_order; }
            set { _charge_per_order = value; }
        }

        private S2CChargeShop _charge_shop = null;
        [ProtoMember(4, IsRequired = false, Name=@"charge_shop", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CChargeShop charge_shop
        {
            get { return _charge_shop; }
            set { _charge_shop = value; }
        }

        private string _help = "";
        [ProtoMember(5, IsRequired = false, Name=@"help", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string help
        {
            get { return _help; }
            set { _help = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
