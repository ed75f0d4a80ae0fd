/*
 * Sends the client a repeated list of PBRuneResonanceLevel entries in field 1, its only declared
 * field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRuneResonanceLevel")]
    public partial class S2CRuneResonanceLevel : global::ProtoBuf.IExtensible
    {
        public S2CRuneResonanceLevel() {}

        /// <summary>
        /// Reading into an existing instance adds to this list instead of replacing it, so old
        /// entries stay unless the list is cleared first.
        /// </summary>
        private readonly List<PBRuneResonanceLevel> _rune_resonance = new List<PBRuneResonanceLevel>();
        [ProtoMember(1, Name=@"rune_resonance", DataFormat = DataFormat.Default)]
        public List<PBRuneResonanceLevel> rune_resonance
        {
            get { return _rune_resonance; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
