/*
 * Protobuf message whose only content is a repeated list of long role ids.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SGangBattlePvpStart")]
    public class C2SGangBattlePvpStart : IExtensible
    {
        /// <summary>
        /// The list is readonly with a getter only, so protobuf-net fills it by adding elements.
        /// Without IsPacked, each id is written as its own tag 1 key plus varint, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<long> _roles = new List<long>();
        [ProtoMember(1, Name=@"roles", DataFormat = DataFormat.TwosComplement)]
        public List<long> roles
        {
            get { return _roles; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
