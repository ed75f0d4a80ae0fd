using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleSupport")]
    public partial class S2CGangBattleSupport : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleSupport() {}

        private PBGang _gang = null;
        [ProtoMember(1, IsRequired = false, Name=@"gang", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBGang gang
        {
            get { return _gang; }
            set { _gang = value; }
        }

        /// <summary>
        /// Each id is a plain varint under tag 2 and is not packed, so every entry repeats its tag.
        /// With TwosComplement, a negative id takes ten bytes.
        /// </summary>
        private readonly List<long> _supporter_role_id = new List<long>();
        [ProtoMember(2, Name=@"supporter_role_id", DataFormat = DataFormat.TwosComplement)]
        public List<long> supporter_role_id
        {
            get { return _supporter_role_id; }
        }

        /// <summary>
        /// A value of 0 equals the DefaultValue and is not written, so a receiver cannot tell 0
        /// from an absent field.
        /// </summary>
        private int _supportNum = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"supportNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int supportNum
        {
            get { return _supportNum; }
            set { _supportNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
