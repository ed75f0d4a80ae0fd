/*
 * Gives the client its scene-through state on entry: current and historical maximum scene numbers,
 * this week's and the previous week's points, quick_passing_money, and
 * real_historical_max_scene_no. All six fields are optional varints left off the wire when zero. A
 * sender that omits a field and one that sends zero therefore look the same to the reader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSceneThroughGoInto")]
    public partial class S2CSceneThroughGoInto : global::ProtoBuf.IExtensible
    {
        public S2CSceneThroughGoInto() {}

        /// <summary>
        /// Field 1; the reader sees zero here both when the sender wrote zero and when it left the
        /// field out.
        /// </summary>
        private int _current_scene_no = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_scene_no
        {
            get { return _current_scene_no; }
            set { _current_scene_no = value; }
        }

        /// <summary>
        /// The week points are longs, so totals beyond int's limit of about 2.1 billion still fit;
        /// field 2, with previous_week_point in field 4.
        /// </summary>
        private long _current_week_point = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"current_week_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long current_week_point
        {
            get { return _current_week_point; }
            set { _current_week_point = value; }
        }

        /// <summary>
        /// historical_max_scene_no and real_historical_max_scene_no are separate fields, 3 and 6.
        /// Nothing here links them, so each is set and read on its own.
        /// </summary>
        private int _historical_max_scene_no = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"historical_max_scene_no", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int historical_max_scene_no
        {
            get { return _historical_max_scene_no; }
            set { _historical_max_scene_no = value; }
        }

        private long _previous_week_point = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"previous_week_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long previous_week_point
        {
            get { return _previous_week_point; }
            set { _previous_week_point = value; }
        }

        /// <summary>
        /// An int under TwosComplement, so a negative value would be sent as a ten-byte varint;
        /// zero is omitted.
        /// </summary>
        private int _quick_passing_money = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"quick_passing_money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quick_passing_money
        {
            get { return _quick_passing_money; }
            set { _quick_passing_money = value; }
        }

        private int _real_historical_max_scene_no = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"real_historical_max_scene_no", DataFormat = DataFormat.TwosComplement)]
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
