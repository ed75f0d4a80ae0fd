using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGodWeaponList")]
    public partial class S2CGodWeaponList : global::ProtoBuf.IExtensible
    {
        public S2CGodWeaponList() {}

        /// <summary>
        /// Repeated plain varint ints with one tag per element; the order is kept as sent.
        /// </summary>
        private readonly List<int> _pass_scene = new List<int>();
        [ProtoMember(1, Name=@"pass_scene", DataFormat = DataFormat.TwosComplement)]
        public List<int> pass_scene
        {
            get { return _pass_scene; }
        }

        private readonly List<S2CGodWeapon> _soul_weapon = new List<S2CGodWeapon>();
        [ProtoMember(2, Name=@"soul_weapon", DataFormat = DataFormat.Default)]
        public List<S2CGodWeapon> soul_weapon
        {
            get { return _soul_weapon; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
