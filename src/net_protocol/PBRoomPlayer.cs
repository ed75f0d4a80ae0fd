/*
 * Carries one player's entry in a room as a protobuf message that protobuf-net reads and writes
 * through the attributed properties below. Each property is a plain wrapper over its backing
 * field. The field numbers, not the C# names, are what travel on the wire, so they must stay
 * unchanged for peers to agree. Integer fields use varint encoding and are left off the wire when
 * they equal zero, so an explicit zero and an absent field read back alike.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBRoomPlayer")]
    public partial class PBRoomPlayer : global::ProtoBuf.IExtensible
    {
        public PBRoomPlayer() {}

        private int _isMaster = default(int);
        /// <summary>
        /// isMaster and isReday are carried as int rather than bool, so any nonzero value survives
        /// a round trip unchanged and callers decide how to read it.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"isMaster", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        private int _isReday = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"isReday", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isReday
        {
            get { return _isReday; }
            set { _isReday = value; }
        }

        private int _life = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"life", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int life
        {
            get { return _life; }
            set { _life = value; }
        }

        private int _maxLife = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"maxLife", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int maxLife
        {
            get { return _maxLife; }
            set { _maxLife = value; }
        }

        /// <summary>
        /// A nested message that is null by default. When it is null, field 5 is not written, and a
        /// received message without it leaves this null, so readers must check it before use.
        /// </summary>
        private PlayerAttr _player = null;
        [ProtoMember(5, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player
        {
            get { return _player; }
            set { _player = value; }
        }

        private int _seat = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"seat", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seat
        {
            get { return _seat; }
            set { _seat = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
