/*
 * Protocol message that ends a challenge with a clearance flag and a score. The flag is a 0/1
 * varint and the score a two's-complement varint. False and 0 are dropped from the encoding, so a
 * missing field and a default value read the same.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SChallengeEnd")]
    public partial class C2SChallengeEnd : global::ProtoBuf.IExtensible
    {
        public C2SChallengeEnd() {}

        private bool _clearance = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"clearance", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool clearance
        {
            get { return _clearance; }
            set { _clearance = value; }
        }

        /// <summary>
        /// A negative score is accepted here and costs ten bytes on the wire.
        /// </summary>
        private int _score = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
