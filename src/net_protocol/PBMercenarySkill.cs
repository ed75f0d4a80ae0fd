/*
 * Describes one skill entry by id, together with a lock flag, on tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBMercenarySkill")]
    public partial class PBMercenarySkill : global::ProtoBuf.IExtensible
    {
        public PBMercenarySkill() {}

        private bool _lock = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"lock", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool @lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        /// <summary>
        /// A zero id is the default and is omitted on write, so it is indistinguishable from an
        /// absent id.
        /// </summary>
        private int _skill_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
