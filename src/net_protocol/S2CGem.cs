using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGem")]
    public partial class S2CGem : global::ProtoBuf.IExtensible
    {
        public S2CGem() {}

        /// <summary>
        /// Get-only and created with the message, so it is never null and is filled by appending
        /// during deserialization.
        /// </summary>
        private readonly List<PBGem> _gem = new List<PBGem>();
        [ProtoMember(1, Name=@"gem", DataFormat = DataFormat.Default)]
        public List<PBGem> gem
        {
            get { return _gem; }
        }

        private readonly List<PBGem> _red_equip_gem = new List<PBGem>();
        [ProtoMember(2, Name=@"red_equip_gem", DataFormat = DataFormat.Default)]
        public List<PBGem> red_equip_gem
        {
            get { return _red_equip_gem; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
