/*
 * Combines a current_day int with a list of PBLoginDaysXml entries; current_day is an optional
 * varint on tag 1 that is omitted when zero, and the list is repeated under tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CLoginDaysXml")]
    public partial class S2CLoginDaysXml : global::ProtoBuf.IExtensible
    {
        public S2CLoginDaysXml() {}

        private int _current_day = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_day", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_day
        {
            get { return _current_day; }
            set { _current_day = value; }
        }

        /// <summary>
        /// Readonly and preallocated, so callers never see null; an empty list writes nothing, and
        /// a read appends each entry in the order received.
        /// </summary>
        private readonly List<PBLoginDaysXml> _item = new List<PBLoginDaysXml>();
        [ProtoMember(2, Name=@"item", DataFormat = DataFormat.Default)]
        public List<PBLoginDaysXml> item
        {
            get { return _item; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
