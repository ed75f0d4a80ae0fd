/*
 * Reports the end of a seven-versus-seven battle: the end awards as PBAward entries, whether this
 * side won, and win and lose counts. All scalars are optional and omitted at their defaults of
 * false and zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSevenVSSevenBattleEnd")]
    public partial class S2CSevenVSSevenBattleEnd : global::ProtoBuf.IExtensible
    {
        public S2CSevenVSSevenBattleEnd() {}

        /// <summary>
        /// Repeated field 1; an empty award list sends nothing and reads back as an empty list.
        /// </summary>
        private readonly List<PBAward> _end_award = new List<PBAward>();
        [ProtoMember(1, Name=@"end_award", DataFormat = DataFormat.Default)]
        public List<PBAward> end_award
        {
            get { return _end_award; }
        }

        private int _lose_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"lose_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lose_count
        {
            get { return _lose_count; }
            set { _lose_count = value; }
        }

        /// <summary>
        /// False is the default, so win set to false writes no field 3, and a reader sees false.
        /// </summary>
        private bool _win = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"win", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool win
        {
            get { return _win; }
            set { _win = value; }
        }

        /// <summary>
        /// win_count and lose_count are separate fields 4 and 2; nothing here ties their values to
        /// win.
        /// </summary>
        private int _win_count = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"win_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_count
        {
            get { return _win_count; }
            set { _win_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
