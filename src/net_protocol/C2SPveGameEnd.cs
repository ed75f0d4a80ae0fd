/*
 * Reports the end of a Pve game in the room given by room_id, carrying combo_level, money and a
 * result code as fields 1 to 3 and room_id as field 4. All four are int varints that protobuf-net
 * omits when zero. A reader therefore cannot tell a zero that was sent from a field that was never
 * written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPveGameEnd")]
    public partial class C2SPveGameEnd : global::ProtoBuf.IExtensible
    {
        public C2SPveGameEnd() {}

        private int _combo_level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combo_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        /// <summary>
        /// Encoded as a TwosComplement varint: values up to 127 take one byte, 300 takes two (0xAC
        /// 0x02), and any negative value takes ten because it is sign-extended to 64 bits.
        /// </summary>
        private int _money = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        private int _result = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _room_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
