/*
 * Server-to-client message with two required varint fields: a long player on tag 1 and an int seat
 * on tag 2. Both are sent even when zero.
 */
using System;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CSeatMoved")]
    public class S2CSeatMoved : global::ProtoBuf.IExtensible
    {
        private long _player;
        private int _seat;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player
        {
            get { return _player; }
            set { _player = value; }
        }

        /// <summary>
        /// Seat values from 0 to 127 fit in one varint byte, so with its key this field takes two
        /// bytes. A negative seat would take eleven.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"seat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seat
        {
            get { return _seat; }
            set { _seat = value; }
        }

        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
