/*
 * Carries a cost as a type code and a value, two varint fields under tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBChargeShop")]
    public partial class PBChargeShop : global::ProtoBuf.IExtensible
    {
        public PBChargeShop() {}

        /// <summary>
        /// cost_type is a plain int with no enum behind it, and this class checks nothing about it.
        /// </summary>
        private int _cost_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"cost_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cost_type
        {
            get { return _cost_type; }
            set { _cost_type = value; }
        }

        /// <summary>
        /// A cost_value of 0 equals the default and is not written, so a zero cost and an absent
        /// one decode the same.
        /// </summary>
        private int _cost_value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"cost_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cost_value
        {
            get { return _cost_value; }
            set { _cost_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
