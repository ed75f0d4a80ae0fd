/*
 * Wraps a repeated list of S2COffshopAward records so that the list can sit as one optional nested
 * message inside S2COffshopShow.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2COffshopAwardList")]
    public partial class S2COffshopAwardList : IExtensible
    {
        /// <summary>
        /// Read-only and created empty; deserializing into an existing instance appends to whatever
        /// records it already holds.
        /// </summary>
        private readonly System.Collections.Generic.List<S2COffshopAward> _awardRecord = new System.Collections.Generic.List<S2COffshopAward>();
        [ProtoMember(1, Name = @"awardRecord", DataFormat = DataFormat.Default)]
        public List<S2COffshopAward> awardRecord
        {
            get { return _awardRecord; }
        }
    
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
