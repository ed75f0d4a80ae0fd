/*
 * Carries one repeated field of PBItemCombatPower messages as field 1. protobuf-net writes each
 * element as a separate length-prefixed entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulQueryPower")]
    public partial class S2CSoulQueryPower : global::ProtoBuf.IExtensible
    {
        public S2CSoulQueryPower() {}

        /// <summary>
        /// Has only a getter, so the list is never null and callers populate it with Add.
        /// </summary>
        private readonly List<PBItemCombatPower> _itemCombatPowers = new List<PBItemCombatPower>();
        [ProtoMember(1, Name=@"itemCombatPowers", DataFormat = DataFormat.Default)]
        public List<PBItemCombatPower> itemCombatPowers
        {
            get { return _itemCombatPowers; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
