/*
 * Carries a repeated PBAward list and two ints, isSuc and process, under tags 1 to 3 for
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CEnchantRefine")]
    public partial class S2CEnchantRefine : global::ProtoBuf.IExtensible
    {
        public S2CEnchantRefine() {}

        /// <summary>
        /// Filled in place during reading; an empty awards list writes nothing and reads back
        /// empty.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private int _isSuc = default(int);
        /// <summary>
        /// An int, not a bool, encoded as a varint; 0 is the default and is not written, so it
        /// matches an absent field.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"isSuc", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int isSuc
        {
            get { return _isSuc; }
            set { _isSuc = value; }
        }

        private int _process = default(int);
        /// <summary>
        /// Varint keyed 0x18; negative values take ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"process", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int process
        {
            get { return _process; }
            set { _process = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
