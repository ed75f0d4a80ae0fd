/*
 * Defines a message holding one optional nested PBEquipStar under tag 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipStarUp")]
    public partial class S2CEquipStarUp : global::ProtoBuf.IExtensible
    {
        public S2CEquipStarUp() {}

        /// <summary>
        /// Null by default and whenever field 1 is absent, so readers must check for null before
        /// use.
        /// </summary>
        private PBEquipStar _equip_star = null;
        /// <summary>
        /// With IsRequired false, a null value is skipped on write, which yields an empty message.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"equip_star", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBEquipStar equip_star
        {
            get { return _equip_star; }
            set { _equip_star = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
