/*
 * Reports a dead-or-relive result code for the player in room room_id, as optional varint fields 1
 * (result) and 2 (room_id). Zero values are left out of the encoding and come back as zero on
 * read, so result 0 and a missing result decode the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPvePlayerDeadOrRelive")]
    public partial class C2SPvePlayerDeadOrRelive : global::ProtoBuf.IExtensible
    {
        public C2SPvePlayerDeadOrRelive() {}

        /// <summary>
        /// A negative result code costs ten bytes on the wire because TwosComplement sign-extends
        /// it to 64 bits.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _room_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
