/*
 * Holds four ints under tags 1 to 4 for protobuf-net; each is a varint left off the wire while it
 * equals 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CDragonData")]
    public partial class S2CDragonData : global::ProtoBuf.IExtensible
    {
        public S2CDragonData() {}

        private int _dragon_id = default(int);
        /// <summary>
        /// Key byte 0x08; a dragon_id of 0 is indistinguishable from one never sent.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"dragon_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dragon_id
        {
            get { return _dragon_id; }
            set { _dragon_id = value; }
        }

        private int _exp = default(int);
        /// <summary>
        /// An exp of 200 encodes as 0x10 0xC8 0x01: the key, then the two-byte varint.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _open_id = default(int);
        /// <summary>
        /// Tag 3, key 0x18; negative values cost ten bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"open_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open_id
        {
            get { return _open_id; }
            set { _open_id = value; }
        }

        private int _pro = default(int);
        /// <summary>
        /// Renumbering tag 4 or any other breaks decoding of data the other side sends.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"pro", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pro
        {
            get { return _pro; }
            set { _pro = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Store for tags this class does not declare, created on first request.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
