/*
 * Defines a message pairing a repeated list of PBEquipAttr (tag 1) with an optional nested PBLong
 * itemId (tag 2).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEquipWash")]
    public partial class S2CEquipWash : global::ProtoBuf.IExtensible
    {
        public S2CEquipWash() {}

        /// <summary>
        /// The list is getter-only and filled in place. Reusing an instance for a second read keeps
        /// the first read's attributes unless the list is cleared.
        /// </summary>
        private readonly List<PBEquipAttr> _equipRandomAttr = new List<PBEquipAttr>();
        [ProtoMember(1, Name=@"equipRandomAttr", DataFormat = DataFormat.Default)]
        public List<PBEquipAttr> equipRandomAttr
        {
            get { return _equipRandomAttr; }
        }

        /// <summary>
        /// Stays null when tag 2 is absent, and a null value is not written.
        /// </summary>
        private PBLong _itemId = null;
        [ProtoMember(2, IsRequired = false, Name=@"itemId", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBLong itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
