/*
 * Holds a server-to-client message with a repeated list of PBAward awards and four optional int
 * fields (combo_level, cost_id, free_times, used_count). Fields are numbered 1 to 5 in name order.
 * Ints equal to 0 are left off the wire and restored as 0 from the initializers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCardAwardShow")]
    public partial class S2CCardAwardShow : global::ProtoBuf.IExtensible
    {
        public S2CCardAwardShow() {}

        /// <summary>
        /// Field 1 is repeated; the getter-only list is appended to on read, and an empty list
        /// writes no bytes.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// A combo_level of 0 is the default and is not sent.
        /// </summary>
        private int _combo_level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"combo_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        /// <summary>
        /// Same default rule: a cost_id of 0 is omitted, so a reader cannot tell it from an absent
        /// field.
        /// </summary>
        private int _cost_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"cost_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cost_id
        {
            get { return _cost_id; }
            set { _cost_id = value; }
        }

        /// <summary>
        /// Field 4, written only when it is not 0.
        /// </summary>
        private int _free_times = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"free_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int free_times
        {
            get { return _free_times; }
            set { _free_times = value; }
        }

        /// <summary>
        /// Field 5, written only when it is not 0; TwosComplement stores negatives as ten-byte
        /// varints.
        /// </summary>
        private int _used_count = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"used_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int used_count
        {
            get { return _used_count; }
            set { _used_count = value; }
        }

        /// <summary>
        /// Keeps unknown fields, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
