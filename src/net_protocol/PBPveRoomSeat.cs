/*
 * Describes one seat in a room: a master flag, an order, the seated PlayerAttr and a status, on
 * tags 1 to 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPveRoomSeat")]
    public partial class PBPveRoomSeat : global::ProtoBuf.IExtensible
    {
        public PBPveRoomSeat() {}

        /// <summary>
        /// This is an int rather than a bool. Zero is the default and is never written, and any
        /// non-zero value travels as a varint.
        /// </summary>
        private int _isMaster = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"isMaster", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        private int _order = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Nested message that stays null when the seat has no player data. Null is omitted on
        /// write, so readers must check for it before use.
        /// </summary>
        private PlayerAttr _player = null;
        [ProtoMember(3, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PlayerAttr player
        {
            get { return _player; }
            set { _player = value; }
        }

        /// <summary>
        /// Status zero is the default and is not serialized.
        /// </summary>
        private int _status = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
