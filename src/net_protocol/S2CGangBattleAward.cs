/*
 * Defines a message with a repeated PBAward list named award (tag 1) and an int awardType (tag 2).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleAward")]
    public partial class S2CGangBattleAward : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleAward() {}

        /// <summary>
        /// The name is singular but the field is repeated; each PBAward is a separate tag-1 record.
        /// </summary>
        private readonly List<PBAward> _award = new List<PBAward>();
        [ProtoMember(1, Name=@"award", DataFormat = DataFormat.Default)]
        public List<PBAward> award
        {
            get { return _award; }
        }

        /// <summary>
        /// Zero is omitted, so awardType 0 and an absent field both read as 0.
        /// </summary>
        private int _awardType = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"awardType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int awardType
        {
            get { return _awardType; }
            set { _awardType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
