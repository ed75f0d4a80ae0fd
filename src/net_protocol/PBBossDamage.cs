/*
 * Records one damage total with an order number and a role_name, as three protobuf fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBossDamage")]
    public partial class PBBossDamage : global::ProtoBuf.IExtensible
    {
        public PBBossDamage() {}

        /// <summary>
        /// A damage of 0 is skipped on write, like every field here that equals its DefaultValue.
        /// </summary>
        private int _damage = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"damage", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        /// <summary>
        /// order is stored as sent; nothing here sorts entries or checks that orders are unique.
        /// </summary>
        private int _order = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// role_name starts as "", so a reader that gets no tag 3 is left with an empty string
        /// rather than null.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
