/*
 * Holds a list of PBChargeChoiceSlot, each of which holds a list of PBChargeAward, giving two
 * levels of nested awards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBChargeChoice")]
    public partial class PBChargeChoice : global::ProtoBuf.IExtensible
    {
        public PBChargeChoice() {}

        /// <summary>
        /// No setter; the list is always present and stays empty until items are added or decoded.
        /// </summary>
        private readonly List<PBChargeChoiceSlot> _item = new List<PBChargeChoiceSlot>();
        [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBChargeChoiceSlot> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
