/*
 * Forms the top of a three-level tree: PBGem holds PBGemPart entries, which in turn hold PBGemSlot
 * entries. protobuf-net serializes the whole tree along with one integer at tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGem")]
    public partial class PBGem : global::ProtoBuf.IExtensible
    {
        public PBGem() {}

        /// <summary>
        /// Each PBGemPart is written as a separate length-delimited record with the header 0x0A,
        /// and the order of items in the list is kept on the wire.
        /// </summary>
        private readonly List<PBGemPart> _gem_part = new List<PBGemPart>();
        [ProtoMember(1, Name=@"gem_part", DataFormat = DataFormat.Default)]
        public List<PBGemPart> gem_part
        {
            get { return _gem_part; }
        }

        private int _mercenary_slot = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"mercenary_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mercenary_slot
        {
            get { return _mercenary_slot; }
            set { _mercenary_slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
