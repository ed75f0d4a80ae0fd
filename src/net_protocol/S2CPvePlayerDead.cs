/*
 * Carries a server-to-client notice about a player's death in a PvE session. It has two optional
 * varint fields, and a store for any fields the class does not declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPvePlayerDead")]
    public partial class S2CPvePlayerDead : global::ProtoBuf.IExtensible
    {
        public S2CPvePlayerDead() {}

        private int _dead_type = default(int);
        /// <summary>
        /// Zero is the default, so a zero dead_type is never written and reads back as zero;
        /// negative values cost ten bytes as varints.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"dead_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dead_type
        {
            get { return _dead_type; }
            set { _dead_type = value; }
        }

        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The store is created on the first call with createIfMissing true and reused after that;
        /// protobuf-net keeps unknown fields in it.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
