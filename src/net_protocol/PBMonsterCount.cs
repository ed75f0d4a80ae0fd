/*
 * Pairs a monster id with a count as an optional-field protobuf-net message, with id on tag 2 and
 * count on tag 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBMonsterCount")]
    public partial class PBMonsterCount : global::ProtoBuf.IExtensible
    {
        public PBMonsterCount() {}

        /// <summary>
        /// Count is tag 1 and monster_id is tag 2. Reordering these declarations changes nothing on
        /// the wire, but changing the numbers does.
        /// </summary>
        private int _count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// A zero id is the default and is omitted, so a receiver cannot tell it apart from an
        /// absent id.
        /// </summary>
        private int _monster_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"monster_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int monster_id
        {
            get { return _monster_id; }
            set { _monster_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
