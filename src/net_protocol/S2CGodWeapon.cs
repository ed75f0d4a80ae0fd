using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGodWeapon")]
    public partial class S2CGodWeapon : global::ProtoBuf.IExtensible
    {
        public S2CGodWeapon() {}

        private readonly List<PBGodSoul> _god_soul = new List<PBGodSoul>();
        [ProtoMember(1, Name=@"god_soul", DataFormat = DataFormat.Default)]
        public List<PBGodSoul> god_soul
        {
            get { return _god_soul; }
        }

        /// <summary>
        /// Weapon id 0 is the default and is not written, so it reads back as 0 either way.
        /// </summary>
        private int _weapon_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"weapon_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int weapon_id
        {
            get { return _weapon_id; }
            set { _weapon_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
