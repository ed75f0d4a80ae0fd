/*
 * Carries two ints, select and slot, from server to client, both as optional varints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSelect")]
    public partial class S2CSelect : global::ProtoBuf.IExtensible
    {
        public S2CSelect() {}

        /// <summary>
        /// A zero select is the default and is left off the wire, so it cannot be told apart from a
        /// missing field.
        /// </summary>
        private int _select = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"select", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int select
        {
            get { return _select; }
            set { _select = value; }
        }

        /// <summary>
        /// slot is field 2; negative values still encode, but take ten bytes as varints under
        /// TwosComplement.
        /// </summary>
        private int _slot = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
