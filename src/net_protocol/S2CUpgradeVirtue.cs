/*
 * Carries two ints, a bool and a nested Virtue message as protobuf fields 1 to 4 for protobuf-net.
 * Scalars that equal their defaults are omitted, and the nested message is written length-prefixed
 * only when it is not null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CUpgradeVirtue")]
    public partial class S2CUpgradeVirtue : global::ProtoBuf.IExtensible
    {
        public S2CUpgradeVirtue() {}

        private int _godFeatherNum = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"godFeatherNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int godFeatherNum
        {
            get { return _godFeatherNum; }
            set { _godFeatherNum = value; }
        }

        /// <summary>
        /// False is the default and is not written, so a missing field reads as false.
        /// </summary>
        private bool _isSuc = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"isSuc", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isSuc
        {
            get { return _isSuc; }
            set { _isSuc = value; }
        }

        /// <summary>
        /// Stays null when field 3 is absent from the payload, so readers must null-check it before
        /// use.
        /// </summary>
        private Virtue _virtue = null;
        [ProtoMember(3, IsRequired = false, Name=@"virtue", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Virtue virtue
        {
            get { return _virtue; }
            set { _virtue = value; }
        }

        /// <summary>
        /// The wire position comes from field number 4, not from where the property sits, so
        /// reordering properties in source does not change the bytes.
        /// </summary>
        private int _wingType = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"wingType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wingType
        {
            get { return _wingType; }
            set { _wingType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
