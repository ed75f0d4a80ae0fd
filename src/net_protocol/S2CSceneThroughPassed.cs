/*
 * Tells the client a scene was passed. It carries the new current scene number,
 * quick_passing_money, the real historical maximum scene number and the awards granted as PBAward
 * entries. Same-named fields have different numbers here than in S2CSceneThroughGoInto and
 * S2CSceneThroughReset, so the layouts are not interchangeable on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughPassed")]
    public partial class S2CSceneThroughPassed : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughPassed() {}

        private int _current_scene_no = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_scene_no
        {
            get { return _current_scene_no; }
            set { _current_scene_no = value; }
        }

        private int _quick_passing_money = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"quick_passing_money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quick_passing_money
        {
            get { return _quick_passing_money; }
            set { _quick_passing_money = value; }
        }

        /// <summary>
        /// Field 3 here, while S2CSceneThroughGoInto uses field 6 for the same name.
        /// </summary>
        private int _real_historical_max_scene_no = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"real_historical_max_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_historical_max_scene_no
        {
            get { return _real_historical_max_scene_no; }
            set { _real_historical_max_scene_no = value; }
        }

        /// <summary>
        /// Repeated PBAward list under field 4; an empty list sends nothing and reads back as an
        /// empty list, not null.
        /// </summary>
        private readonly List<PBAward> _sceneAwards = new List<PBAward>();
        [ProtoMember(4, Name=@"sceneAwards", DataFormat = DataFormat.Default)]
        public List<PBAward> sceneAwards
        {
            get { return _sceneAwards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
