/*
 * Groups PBChargeAward entries into one slot inside a PBChargeChoice message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBChargeChoiceSlot")]
    public partial class PBChargeChoiceSlot : global::ProtoBuf.IExtensible
    {
        public PBChargeChoiceSlot() {}

        /// <summary>
        /// Readonly getter-only list: decoding appends into it, each award is written as its own
        /// tag 1 record, and an empty list writes no bytes for this field.
        /// </summary>
        private readonly List<PBChargeAward> _awards = new List<PBChargeAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBChargeAward> awards
        {
            get { return _awards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
