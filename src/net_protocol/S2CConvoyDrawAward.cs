/*
 * Holds six ints under tags 1 to 6 for protobuf-net, each an optional varint left out while it is
 * 0, plus a store for unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CConvoyDrawAward")]
    public partial class S2CConvoyDrawAward : global::ProtoBuf.IExtensible
    {
        public S2CConvoyDrawAward() {}

        private int _exp = default(int);
        /// <summary>
        /// Key byte 0x08 then the varint; an exp of 0 sends nothing and reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _final_exp = default(int);
        /// <summary>
        /// Tags are the wire contract: renumbering any of these six breaks decoding of data the
        /// other side still sends under the old numbers.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"final_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int final_exp
        {
            get { return _final_exp; }
            set { _final_exp = value; }
        }

        private int _final_money = default(int);
        /// <summary>
        /// Int varints take one byte for 0 to 127, up to five for large positives, and ten for any
        /// negative value.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"final_money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int final_money
        {
            get { return _final_money; }
            set { _final_money = value; }
        }

        private int _money = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        private int _wrest_exp = default(int);
        /// <summary>
        /// Key byte is (5 &lt;&lt; 3) | 0 = 0x28.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"wrest_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wrest_exp
        {
            get { return _wrest_exp; }
            set { _wrest_exp = value; }
        }

        private int _wrest_money = default(int);
        /// <summary>
        /// Because defaults are omitted, sending all six as 0 produces an empty message body.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name=@"wrest_money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wrest_money
        {
            get { return _wrest_money; }
            set { _wrest_money = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
