/*
 * Bundles a nested PlayerBattleAttr message, repeated PBEquipStar and S2CInventoryAddItem lists,
 * several ints, a long role_id and a string role_name under tags 1 to 8. Scalar and nested fields
 * are optional, and the lists are getter-only and filled by appending. The nested message stays
 * null when the sender omits it, so readers must check it before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPlayerInfo")]
    public partial class S2CPlayerInfo : global::ProtoBuf.IExtensible
    {
        public S2CPlayerInfo() {}

        /// <summary>
        /// Starts null and stays null when tag 1 is absent, so check it before reading battleAttr's
        /// members. When present, it is written length-prefixed.
        /// </summary>
        private PlayerBattleAttr _battleAttr = null;
        [ProtoMember(1, IsRequired = false, Name=@"battleAttr", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerBattleAttr battleAttr
        {
            get { return _battleAttr; }
            set { _battleAttr = value; }
        }

        /// <summary>
        /// Repeated tag 2. Each PBEquipStar is a separate length-delimited entry, and list order is
        /// kept on read.
        /// </summary>
        private readonly List<PBEquipStar> _equip_star_list = new List<PBEquipStar>();
        [ProtoMember(2, Name=@"equip_star_list", DataFormat = DataFormat.Default)]
        public List<PBEquipStar> equip_star_list
        {
            get { return _equip_star_list; }
        }

        /// <summary>
        /// Tag 3 is a varint int, omitted when 0.
        /// </summary>
        private int _fashion_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"fashion_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fashion_id
        {
            get { return _fashion_id; }
            set { _fashion_id = value; }
        }

        /// <summary>
        /// Tag 4 follows the same default rule: 0 is omitted and reads back as 0.
        /// </summary>
        private int _group_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"group_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }

        /// <summary>
        /// Reuses S2CInventoryAddItem as the element type, so every entry carries that message's
        /// full layout. An empty list writes nothing for tag 5.
        /// </summary>
        private readonly List<S2CInventoryAddItem> _items = new List<S2CInventoryAddItem>();
        [ProtoMember(5, Name=@"items", DataFormat = DataFormat.Default)]
        public List<S2CInventoryAddItem> items
        {
            get { return _items; }
        }

        /// <summary>
        /// Tag 6 is a plain int with no range check here.
        /// </summary>
        private int _occupation = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        /// <summary>
        /// A 64-bit value written as a varint. Large positive ids take up to nine bytes, and
        /// negative ones take ten.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(7, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Tag 8 is a string that defaults to "" and is skipped while it equals that default.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(8, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        /// <summary>
        /// Retains any fields beyond tags 1 to 8 so that re-serializing does not drop them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
