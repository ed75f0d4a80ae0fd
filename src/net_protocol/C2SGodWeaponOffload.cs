/*
 * Request holding a weapon id and a position as int varints under tags 1 and 2. Zero values are
 * omitted, so a receiver reads 0 for any field not sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodWeaponOffload")]
    public partial class C2SGodWeaponOffload : global::ProtoBuf.IExtensible
    {
        public C2SGodWeaponOffload() {}

        private int _god_weapon_id = default(int);
        /// <summary>
        /// A god_weapon_id of 7 serializes as 0x08 0x07.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"god_weapon_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int god_weapon_id
        {
            get { return _god_weapon_id; }
            set { _god_weapon_id = value; }
        }

        private int _pos = default(int);
        /// <summary>
        /// pos uses key 0x10. A negative value takes ten bytes because TwosComplement sign-extends
        /// to 64 bits.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
