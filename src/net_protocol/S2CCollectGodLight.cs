/*
 * Holds two ints and a bool under tags 1 to 3 for protobuf-net, each left off the wire while it
 * equals its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCollectGodLight")]
    public partial class S2CCollectGodLight : global::ProtoBuf.IExtensible
    {
        public S2CCollectGodLight() {}

        private int _godFeatherNum = default(int);
        /// <summary>
        /// Varint: 5 takes one byte, while 128 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"godFeatherNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int godFeatherNum
        {
            get { return _godFeatherNum; }
            set { _godFeatherNum = value; }
        }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _isTreble = default(bool);
        /// <summary>
        /// A bool goes out as a one-byte varint keyed 0x18; false is the default and is never
        /// written, so only true values cost bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"isTreble", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isTreble
        {
            get { return _isTreble; }
            set { _isTreble = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily creates the unknown-field store when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
