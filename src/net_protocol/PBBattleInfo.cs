/*
 * Pairs a damage amount with a role_id in one protobuf message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBBattleInfo")]
    public partial class PBBattleInfo : global::ProtoBuf.IExtensible
    {
        public PBBattleInfo() {}

        /// <summary>
        /// damage is int while role_id is long. Both use TwosComplement, so a negative damage is
        /// kept as is but costs ten bytes on the wire.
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
        /// A role_id of 0 is the default and is not written, so 0 cannot be told apart from an
        /// absent id.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
