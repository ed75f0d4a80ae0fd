/*
 * Pairs a poker id with a number as a protobuf-net message, on tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPoker")]
    public partial class PBPoker : global::ProtoBuf.IExtensible
    {
        public PBPoker() {}

        /// <summary>
        /// Tag 1 holds the id here, while PBPokerRelic puts its number on tag 1. The two messages
        /// are not interchangeable on the wire despite their similar fields.
        /// </summary>
        private int _pokerId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"pokerId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pokerId
        {
            get { return _pokerId; }
            set { _pokerId = value; }
        }

        /// <summary>
        /// Zero is omitted on write and is also what a reader sees when the field is absent.
        /// </summary>
        private int _pokerNum = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pokerNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pokerNum
        {
            get { return _pokerNum; }
            set { _pokerNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
