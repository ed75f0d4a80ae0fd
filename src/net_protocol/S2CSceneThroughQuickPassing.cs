/*
 * Reports a quick pass through scenes: the resulting current scene number, and a list of
 * S2CSceneThroughPassedAward entries, each holding a level and its own award list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughQuickPassing")]
    public partial class S2CSceneThroughQuickPassing : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughQuickPassing() {}

        private int _current_scene_no = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_scene_no
        {
            get { return _current_scene_no; }
            set { _current_scene_no = value; }
        }

        /// <summary>
        /// Each entry is a full message nested in field 2. Reading builds one
        /// S2CSceneThroughPassedAward per entry, each with its own sceneAwards list, and keeps wire
        /// order.
        /// </summary>
        private readonly List<S2CSceneThroughPassedAward> _passedAwards = new List<S2CSceneThroughPassedAward>();
        [ProtoMember(2, Name=@"passedAwards", DataFormat = DataFormat.Default)]
        public List<S2CSceneThroughPassedAward> passedAwards
        {
            get { return _passedAwards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
