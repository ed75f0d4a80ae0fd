/*
 * Defines a message with one repeated field 1 holding PBEquipStar entries; the serializer reaches
 * it only through the getter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipStarList")]
    public partial class S2CEquipStarList : global::ProtoBuf.IExtensible
    {
        public S2CEquipStarList() {}

        private readonly List<PBEquipStar> _equip_star_list = new List<PBEquipStar>();
        /// <summary>
        /// Tag 1 is the wire identity and the Name text is not sent. Renaming the property keeps
        /// compatibility with the other side, but renumbering breaks it.
        /// </summary>
        [ProtoMember(1, Name=@"equip_star_list", DataFormat = DataFormat.Default)]
        public List<PBEquipStar> equip_star_list
        {
            get { return _equip_star_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
