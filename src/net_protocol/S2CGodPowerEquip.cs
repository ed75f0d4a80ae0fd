using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGodPowerEquip")]
    public partial class S2CGodPowerEquip : global::ProtoBuf.IExtensible
    {
        public S2CGodPowerEquip() {}

        /// <summary>
        /// Never null; entries read from the wire are appended in stream order.
        /// </summary>
        private readonly List<PBGodPowerEquip> _godPowerEquips = new List<PBGodPowerEquip>();
        [ProtoMember(1, Name=@"godPowerEquips", DataFormat = DataFormat.Default)]
        public List<PBGodPowerEquip> godPowerEquips
        {
            get { return _godPowerEquips; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
