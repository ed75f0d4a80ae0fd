/*
 * Reports an amount and a left_time as a two-field protobuf message serialized by protobuf-net.
 * Both are varint integers left off the wire when zero, so a zero amount and a missing amount
 * decode alike.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CActivityTotalChargeInfo")]
    public partial class S2CActivityTotalChargeInfo : global::ProtoBuf.IExtensible
    {
        public S2CActivityTotalChargeInfo() {}

        /// <summary>
        /// amount is a 32-bit int, so it cannot carry values past int.MaxValue. A negative value
        /// costs ten bytes under TwosComplement.
        /// </summary>
        private int _amount = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"amount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        private int _left_time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
