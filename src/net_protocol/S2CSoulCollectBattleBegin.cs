/*
 * Carries a message with a nested PlayerAttr, an int and a repeated int list, which protobuf-net
 * serializes under the number in each ProtoMember. The numbers, not the property names, identify
 * fields on the wire, so they must stay fixed for both sides to agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSoulCollectBattleBegin")]
    public partial class S2CSoulCollectBattleBegin : global::ProtoBuf.IExtensible
    {
        public S2CSoulCollectBattleBegin() {}

        /// <summary>
        /// Stays null when field 1 is absent from the payload, so readers must check for null
        /// before using it.
        /// </summary>
        private PlayerAttr _other_player_attr = null;
        [ProtoMember(1, IsRequired = false, Name=@"other_player_attr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr other_player_attr
        {
            get { return _other_player_attr; }
            set { _other_player_attr = value; }
        }

        private int _soul_combat_power_percent = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"soul_combat_power_percent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int soul_combat_power_percent
        {
            get { return _soul_combat_power_percent; }
            set { _soul_combat_power_percent = value; }
        }

        /// <summary>
        /// The field is readonly and the property has only a getter, so deserialization adds
        /// elements to this list and callers fill it with Add instead of assigning a new list.
        /// </summary>
        private readonly List<int> _soul_equip_ids = new List<int>();
        [ProtoMember(3, Name=@"soul_equip_ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> soul_equip_ids
        {
            get { return _soul_equip_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
