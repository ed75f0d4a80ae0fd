/*
 * Defines a message of three optional int fields, failNum (1), result (2) and upNum (3), each
 * written as a plain varint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipUpStar")]
    public partial class S2CEquipUpStar : global::ProtoBuf.IExtensible
    {
        public S2CEquipUpStar() {}

        /// <summary>
        /// As with the other two ints, zero matches DefaultValue and is left off the wire. After
        /// reading, a missing field stays zero.
        /// </summary>
        private int _failNum = default(int);
        /// <summary>
        /// TwosComplement stores negatives sign-extended to 64 bits, so -1 takes ten payload bytes
        /// while 5 takes one.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"failNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int failNum
        {
            get { return _failNum; }
            set { _failNum = value; }
        }

        private int _result = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _upNum = default(int);
        /// <summary>
        /// Fields may arrive in any tag order; the reader assigns each one by its number, not by
        /// its position.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"upNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int upNum
        {
            get { return _upNum; }
            set { _upNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
