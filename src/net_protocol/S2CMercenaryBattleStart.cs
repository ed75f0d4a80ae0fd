/*
 * Carries two PBMercenaryAttr sub-messages, adversary on tag 1 and self on tag 2; both default to
 * null and are written only when set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenaryBattleStart")]
    public partial class S2CMercenaryBattleStart : global::ProtoBuf.IExtensible
    {
        public S2CMercenaryBattleStart() {}

        private PBMercenaryAttr _adversary = null;
        [ProtoMember(1, IsRequired = false, Name=@"adversary", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBMercenaryAttr adversary
        {
            get { return _adversary; }
            set { _adversary = value; }
        }

        /// <summary>
        /// self and adversary share one type and differ only by tag, so swapping their tag numbers
        /// would silently swap the two sides for a peer using the current numbers.
        /// </summary>
        private PBMercenaryAttr _self = null;
        [ProtoMember(2, IsRequired = false, Name=@"self", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBMercenaryAttr self
        {
            get { return _self; }
            set { _self = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
