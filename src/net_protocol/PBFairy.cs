/*
 * Carries a fairy_id, level and star together with a list of PBFairyEquipItem entries in one
 * protobuf message. The repeated list is at tag 1 and the three ints are at tags 2 to 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFairy")]
    public partial class PBFairy : global::ProtoBuf.IExtensible
    {
        public PBFairy() {}

        /// <summary>
        /// Created once and never replaced, because the field is readonly and the property has no
        /// setter. protobuf-net adds decoded items into this same instance, so deserializing into
        /// an existing object appends to the list rather than replacing it. An empty list writes
        /// nothing.
        /// </summary>
        private readonly List<PBFairyEquipItem> _equipItems = new List<PBFairyEquipItem>();
        [ProtoMember(1, Name=@"equipItems", DataFormat = DataFormat.Default)]
        public List<PBFairyEquipItem> equipItems
        {
            get { return _equipItems; }
        }

        private int _fairy_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"fairy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fairy_id
        {
            get { return _fairy_id; }
            set { _fairy_id = value; }
        }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _star = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
