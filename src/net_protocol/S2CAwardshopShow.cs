/*
 * Carries two repeated lists: buy levels at tag 1, each with its own cost and items, and awards at
 * tag 2. Both lists are read-only and created empty, so callers add to them rather than assign
 * them, and neither is ever null.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CAwardshopShow")]
    public partial class S2CAwardshopShow : IExtensible
    {
        /// <summary>
        /// protobuf-net fills the existing list on read, so deserializing into a reused instance
        /// appends to its old entries instead of replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<S2CAwardshopShowBuyLevel> _level = new System.Collections.Generic.List<S2CAwardshopShowBuyLevel>();
        [ProtoMember(1, Name = @"level", DataFormat = DataFormat.Default)]
        public List<S2CAwardshopShowBuyLevel> level
        {
            get { return _level; }
        }

        private readonly System.Collections.Generic.List<S2CAwardshopAward> _itemList = new System.Collections.Generic.List<S2CAwardshopAward>();
        [ProtoMember(2, Name = @"itemList", DataFormat = DataFormat.Default)]
        public List<S2CAwardshopAward> itemList
        {
            get { return _itemList; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
