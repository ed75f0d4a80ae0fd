/*
 * Bundles a list of PBAward with damage, damage_percent, role_id and role_name in one protobuf
 * message, so awards and damage figures arrive together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBossEnd")]
    public partial class PBBossEnd : global::ProtoBuf.IExtensible
    {
        public PBBossEnd() {}

        /// <summary>
        /// Getter-only list filled by the serializer. Merging a second message into the same object
        /// appends its awards to the ones already there.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private int _damage = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"damage", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        /// <summary>
        /// damage_percent is an int stored independently of damage. Nothing here derives it, so its
        /// scale and range depend entirely on the sender.
        /// </summary>
        private int _damage_percent = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"damage_percent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int damage_percent
        {
            get { return _damage_percent; }
            set { _damage_percent = value; }
        }

        /// <summary>
        /// role_id is long and role_name a string. Either may be left at its default (0 or ""), and
        /// then it is not written.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _role_name = "";
        [ProtoMember(5, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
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
