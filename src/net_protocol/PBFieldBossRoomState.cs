/*
 * Carries a bool boss_killed, an int id and an int state as a protobuf message with tags 1 to 3
 * that protobuf-net reads and writes. Each field is optional with a false or zero default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFieldBossRoomState")]
    public partial class PBFieldBossRoomState : global::ProtoBuf.IExtensible
    {
        public PBFieldBossRoomState() {}

        /// <summary>
        /// Encoded as a varint of 0 or 1. False equals the default and is not written, so a reader
        /// missing tag 1 sees false.
        /// </summary>
        private bool _boss_killed = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"boss_killed", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool boss_killed
        {
            get { return _boss_killed; }
            set { _boss_killed = value; }
        }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// state is a raw int, and this class places no limit on its values. Any number the peer
        /// sends is stored as it arrives.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
