/*
 * Asks to upgrade an element of a ring, naming ring_element_id, ring_id, slot and a use_diamond
 * flag as protobuf fields 1 to 4. The three ints are TwosComplement varints, and use_diamond is a
 * bool sent as a one-byte varint. protobuf-net omits every member equal to its default, so false
 * and 0 never reach the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRingElemUpgrade")]
    public partial class C2SRingElemUpgrade : global::ProtoBuf.IExtensible
    {
        public C2SRingElemUpgrade() {}

        private int _ring_element_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"ring_element_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ring_element_id
        {
            get { return _ring_element_id; }
            set { _ring_element_id = value; }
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

        /// <summary>
        /// Because false is the DefaultValue, only true is written, as tag 0x20 followed by 0x01; a
        /// reader that finds no field 4 leaves the flag false.
        /// </summary>
        private bool _use_diamond = default(bool);
        [ProtoMember(4, IsRequired = false, Name=@"use_diamond", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool use_diamond
        {
            get { return _use_diamond; }
            set { _use_diamond = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
