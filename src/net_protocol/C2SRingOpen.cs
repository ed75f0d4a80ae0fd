/*
 * Asks to open a slot of a ring, naming money_type, ring_id and slot as optional varint fields 1
 * to 3. Each member equal to 0 is left out of the encoding, and absent fields read back as 0 from
 * the initializers. A zero money_type therefore cannot be told apart from an unset one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRingOpen")]
    public partial class C2SRingOpen : global::ProtoBuf.IExtensible
    {
        public C2SRingOpen() {}

        /// <summary>
        /// Field 1 with tag byte 0x08: a value of 2 encodes as 0x08 0x02, while a negative code
        /// takes eleven bytes including the tag.
        /// </summary>
        private int _money_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"money_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money_type
        {
            get { return _money_type; }
            set { _money_type = value; }
        }

        private int _ring_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"ring_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ring_id
        {
            get { return _ring_id; }
            set { _ring_id = value; }
        }

        private int _slot = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
