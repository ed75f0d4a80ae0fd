/*
 * Wraps a repeated list of S2CTLAward entries at tag 1; the list is created empty, exposed
 * read-only and never null.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CTLAwardList")]
    public partial class S2CTLAwardList : IExtensible
    {
        /// <summary>
        /// Each entry is its own tag 1 sub-message, so the list order on the wire is the order of
        /// insertion.
        /// </summary>
        private readonly System.Collections.Generic.List<S2CTLAward> _awards = new System.Collections.Generic.List<S2CTLAward>();
        [ProtoMember(1, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<S2CTLAward> awards
        {
            get { return _awards; }
        }
    
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
