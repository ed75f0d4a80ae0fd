/*
 * Reports a slot award as an award amount and an awardType, both optional varint fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSlotAward")]
    public partial class S2CSlotAward : global::ProtoBuf.IExtensible
    {
        public S2CSlotAward() {}

        /// <summary>
        /// A long, so amounts beyond int's range fit; zero is the default and is not sent.
        /// </summary>
        private long _award = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"award", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long award
        {
            get { return _award; }
            set { _award = value; }
        }

        /// <summary>
        /// Field 2; zero is omitted here too, so an award of type zero arrives carrying only field
        /// 1, or nothing if both are zero.
        /// </summary>
        private int _awardType = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"awardType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int awardType
        {
            get { return _awardType; }
            set { _awardType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
