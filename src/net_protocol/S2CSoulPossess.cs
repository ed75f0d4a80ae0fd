/*
 * Carries only a repeated list of PBAward entries at tag 1, so an empty list serializes to an
 * empty message.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulPossess")]
    public partial class S2CSoulPossess : IExtensible
    {
        /// <summary>
        /// Read-only and never null; deserializing into a reused instance appends to the list
        /// rather than replacing it.
        /// </summary>
        private readonly System.Collections.Generic.List<PBAward> _awards = new System.Collections.Generic.List<PBAward>();
        [ProtoMember(1, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }
    
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
