/*
 * Sends a duration, a prayed count and two int lists, lakessId and price, as one protobuf-net
 * message. The lists carry no IsPacked setting, so each element is written with its own tag rather
 * than as one packed block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CLakessPrice")]
    public partial class S2CLakessPrice : global::ProtoBuf.IExtensible
    {
        public S2CLakessPrice() {}

        private int _duration = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        /// <summary>
        /// A list holding 3 and 7 encodes as 0x10 0x03 0x10 0x07, one key byte per element; nothing
        /// here ties its length to the length of price.
        /// </summary>
        private readonly List<int> _lakessId = new List<int>();
        [ProtoMember(2, Name=@"lakessId", DataFormat = DataFormat.TwosComplement)]
        public List<int> lakessId
        {
            get { return _lakessId; }
        }

        private int _prayed = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"prayed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int prayed
        {
            get { return _prayed; }
            set { _prayed = value; }
        }

        /// <summary>
        /// Also appended to on read, so decoding into a reused instance adds to the entries already
        /// there.
        /// </summary>
        private readonly List<int> _price = new List<int>();
        [ProtoMember(4, Name=@"price", DataFormat = DataFormat.TwosComplement)]
        public List<int> price
        {
            get { return _price; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
