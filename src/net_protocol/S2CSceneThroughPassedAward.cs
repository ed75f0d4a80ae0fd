/*
 * Pairs one level with the PBAward entries granted for it; S2CSceneThroughQuickPassing nests a
 * list of these as its passedAwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughPassedAward")]
    public partial class S2CSceneThroughPassedAward : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughPassedAward() {}

        /// <summary>
        /// Zero is the default, so an entry for level zero carries no level field and reads back as
        /// zero.
        /// </summary>
        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Added to while reading, in wire order; there is no setter, so replace the contents by
        /// clearing and then adding.
        /// </summary>
        private readonly List<PBAward> _sceneAwards = new List<PBAward>();
        [ProtoMember(2, Name=@"sceneAwards", DataFormat = DataFormat.Default)]
        public List<PBAward> sceneAwards
        {
            get { return _sceneAwards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
