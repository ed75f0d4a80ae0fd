/*
 * Protocol message asking to buy rewards a given number of times for a scene. Both values are
 * int32 varints, and a zero count or zero scene id is omitted on send and read back as 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SBuyReward")]
    public partial class C2SBuyReward : global::ProtoBuf.IExtensible
    {
        public C2SBuyReward() {}

        /// <summary>
        /// No range check happens here; a negative times value is encoded as a ten-byte varint and
        /// arrives unchanged.
        /// </summary>
        private int _buy_reward_times = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"buy_reward_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buy_reward_times
        {
            get { return _buy_reward_times; }
            set { _buy_reward_times = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
