/*
 * Request identifying a gem slot, a mercenary slot and a part id, each a varint under tags 1, 2
 * and 3. Zero is the declared default for every field and is not serialized, so a slot or id of 0
 * looks identical to a missing field on the receiving side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGemMakeSlot")]
    public partial class C2SGemMakeSlot : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs this public parameterless constructor to create the instance before
        /// it fills the fields from the stream.
        /// </summary>
        public C2SGemMakeSlot() {}

        private int _gem_slot = default(int);
        /// <summary>
        /// A gem_slot of 2 encodes as 0x08 0x02.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"gem_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gem_slot
        {
            get { return _gem_slot; }
            set { _gem_slot = value; }
        }

        private int _mercenary_slot = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"mercenary_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mercenary_slot
        {
            get { return _mercenary_slot; }
            set { _mercenary_slot = value; }
        }

        private int _part_id = default(int);
        /// <summary>
        /// A negative part_id would cost ten bytes, because TwosComplement sign-extends it to 64
        /// bits.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"part_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int part_id
        {
            get { return _part_id; }
            set { _part_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
