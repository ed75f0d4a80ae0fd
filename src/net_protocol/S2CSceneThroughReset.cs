/*
 * Sends the scene-through state after a reset: current scene number, historical maximum,
 * quick_passing_money and the real historical maximum. It uses the same names as
 * S2CSceneThroughGoInto minus the week points, but numbers them 1 to 4, so the two layouts differ
 * on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughReset")]
    public partial class S2CSceneThroughReset : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughReset() {}

        /// <summary>
        /// Optional varint; zero is not written, so a reset to scene zero arrives with no field 1
        /// at all.
        /// </summary>
        private int _current_scene_no = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_scene_no
        {
            get { return _current_scene_no; }
            set { _current_scene_no = value; }
        }

        private int _historical_max_scene_no = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"historical_max_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int historical_max_scene_no
        {
            get { return _historical_max_scene_no; }
            set { _historical_max_scene_no = value; }
        }

        /// <summary>
        /// Field 3 here, field 5 in S2CSceneThroughGoInto and field 2 in S2CSceneThroughPassed.
        /// </summary>
        private int _quick_passing_money = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"quick_passing_money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quick_passing_money
        {
            get { return _quick_passing_money; }
            set { _quick_passing_money = value; }
        }

        /// <summary>
        /// Separate from historical_max_scene_no; nothing here requires either one to be greater
        /// than the other.
        /// </summary>
        private int _real_historical_max_scene_no = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"real_historical_max_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int real_historical_max_scene_no
        {
            get { return _real_historical_max_scene_no; }
            set { _real_historical_max_scene_no = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
