/*
 * Request carrying a group and a slot as two int varints under tags 1 and 2. Zero values are left
 * out of the stream.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodPowerEquip")]
    public partial class C2SGodPowerEquip : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates the instance through this constructor before reading fields.
        /// </summary>
        public C2SGodPowerEquip() {}

        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        private int _slot = default(int);
        /// <summary>
        /// A slot of 4 encodes as 0x10 0x04, while 0 is not written and reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
