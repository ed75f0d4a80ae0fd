/*
 * Wraps a single repeated field 1 of PBEquipMergeLuck entries for protobuf-net, with a slot for
 * unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipMergeLuck")]
    public partial class S2CEquipMergeLuck : global::ProtoBuf.IExtensible
    {
        public S2CEquipMergeLuck() {}

        /// <summary>
        /// An empty list writes nothing, and reading an empty message leaves it empty rather than
        /// null.
        /// </summary>
        private readonly List<PBEquipMergeLuck> _equip_merge_lucks = new List<PBEquipMergeLuck>();
        [ProtoMember(1, Name=@"equip_merge_lucks", DataFormat = DataFormat.Default)]
        public List<PBEquipMergeLuck> equip_merge_lucks
        {
            get { return _equip_merge_lucks; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Field numbers this class does not declare are kept in extensionObject when read and
        /// written back out on serialize. The store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
