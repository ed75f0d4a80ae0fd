/*
 * Forms the middle level between PBGem and PBGemSlot: a repeated list of slots plus one integer,
 * all handled by protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGemPart")]
    public partial class PBGemPart : global::ProtoBuf.IExtensible
    {
        public PBGemPart() {}

        /// <summary>
        /// The field is not marked packed, so each PBGemSlot gets its own 0x0A header and length
        /// prefix. With no slots nothing is written, and the list reads back empty.
        /// </summary>
        private readonly List<PBGemSlot> _gem_slot = new List<PBGemSlot>();
        [ProtoMember(1, Name=@"gem_slot", DataFormat = DataFormat.Default)]
        public List<PBGemSlot> gem_slot
        {
            get { return _gem_slot; }
        }

        private int _part = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"part", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int part
        {
            get { return _part; }
            set { _part = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
