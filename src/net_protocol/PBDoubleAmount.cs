/*
 * Pairs award_amount with charge_amount, both ints, in a protobuf message that protobuf-net
 * serializes under tags 1 and 2. Nothing in this class relates the two values, so any combination
 * is carried exactly as given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBDoubleAmount")]
    public partial class PBDoubleAmount : global::ProtoBuf.IExtensible
    {
        public PBDoubleAmount() {}

        private int _award_amount = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"award_amount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int award_amount
        {
            get { return _award_amount; }
            set { _award_amount = value; }
        }

        /// <summary>
        /// A reader missing tag 2 sees zero, the same as if zero had been sent. That is because
        /// zero equals the default and is never put on the wire.
        /// </summary>
        private int _charge_amount = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"charge_amount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int charge_amount
        {
            get { return _charge_amount; }
            set { _charge_amount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
