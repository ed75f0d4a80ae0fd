using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGemResonance")]
    public partial class S2CGemResonance : global::ProtoBuf.IExtensible
    {
        public S2CGemResonance() {}

        private readonly List<PBGemResonance> _gem_resonance = new List<PBGemResonance>();
        [ProtoMember(1, Name=@"gem_resonance", DataFormat = DataFormat.Default)]
        public List<PBGemResonance> gem_resonance
        {
            get { return _gem_resonance; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
