/*
 * Reports a change to one ring: the experience added, an is_crazy flag and the resulting PBRing.
 * Every field is optional and omitted at its default, so false, zero and null all read the same as
 * absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CRingUpdate")]
    public partial class S2CRingUpdate : global::ProtoBuf.IExtensible
    {
        public S2CRingUpdate() {}

        private int _add_exp = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"add_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int add_exp
        {
            get { return _add_exp; }
            set { _add_exp = value; }
        }

        /// <summary>
        /// A bool goes out as a varint of 0 or 1; false equals the default and is not sent.
        /// </summary>
        private bool _is_crazy = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"is_crazy", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_crazy
        {
            get { return _is_crazy; }
            set { _is_crazy = value; }
        }

        /// <summary>
        /// May be null after reading if the sender left field 3 out, so check before use.
        /// </summary>
        private PBRing _ring = null;
        [ProtoMember(3, IsRequired = false, Name=@"ring", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRing ring
        {
            get { return _ring; }
            set { _ring = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
