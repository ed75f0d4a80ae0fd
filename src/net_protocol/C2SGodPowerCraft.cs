/*
 * Request combining two 64-bit item ids with a power id, sent as varints under tags 1, 2 and 3.
 * Zero ids match the defaults and are omitted, so a request with only one item id set carries just
 * that tag and the power id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodPowerCraft")]
    public partial class C2SGodPowerCraft : global::ProtoBuf.IExtensible
    {
        public C2SGodPowerCraft() {}

        private long _item1 = default(long);
        /// <summary>
        /// item1 is a 64-bit varint. 300 encodes as 0x08 0xAC 0x02, large positive ids take up to
        /// nine bytes, and negatives take ten.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"item1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item1
        {
            get { return _item1; }
            set { _item1 = value; }
        }

        private long _item2 = default(long);
        /// <summary>
        /// Same encoding as item1, under key 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"item2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item2
        {
            get { return _item2; }
            set { _item2 = value; }
        }

        private int _power_id = default(int);
        /// <summary>
        /// power_id is sent under key 0x18 and is omitted when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"power_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int power_id
        {
            get { return _power_id; }
            set { _power_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
