/*
 * Holds three integers that form the leaf of the PBGem tree, serialized by protobuf-net inside
 * PBGemPart.gem_slot. Each one is optional and sent as a varint only when nonzero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGemSlot")]
    public partial class PBGemSlot : global::ProtoBuf.IExtensible
    {
        public PBGemSlot() {}

        private int _gem_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"gem_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gem_id
        {
            get { return _gem_id; }
            set { _gem_id = value; }
        }

        /// <summary>
        /// open is an int rather than a bool on the wire, so any integer value survives a round
        /// trip, not just 0 and 1.
        /// </summary>
        private int _open = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"open", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open
        {
            get { return _open; }
            set { _open = value; }
        }

        /// <summary>
        /// Tag 3 uses the header 0x18. A negative value is sign-extended to 64 bits and so takes
        /// ten bytes after the header.
        /// </summary>
        private int _slot_gem = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"slot_gem", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot_gem
        {
            get { return _slot_gem; }
            set { _slot_gem = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
