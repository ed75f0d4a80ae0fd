/*
 * Carries two repeated PBEffect lists, open and quality, as fields 1 and 2 of a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CDragonEffect")]
    public partial class S2CDragonEffect : global::ProtoBuf.IExtensible
    {
        public S2CDragonEffect() {}

        /// <summary>
        /// Both lists are readonly and filled in place; elements of the two tags may interleave on
        /// the wire, yet each lands in its own list by tag.
        /// </summary>
        private readonly List<PBEffect> _open = new List<PBEffect>();
        [ProtoMember(1, Name=@"open", DataFormat = DataFormat.Default)]
        public List<PBEffect> open
        {
            get { return _open; }
        }

        private readonly List<PBEffect> _quality = new List<PBEffect>();
        [ProtoMember(2, Name=@"quality", DataFormat = DataFormat.Default)]
        public List<PBEffect> quality
        {
            get { return _quality; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
