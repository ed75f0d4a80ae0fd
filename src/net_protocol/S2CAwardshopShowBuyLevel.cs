/*
 * Describes one buy level: three required integers (a per-role limit, a cost type and a cost) plus
 * a repeated list of S2CAwardshopAward entries. The three scalars are always written, even when 0,
 * while the list adds nothing to the wire when it is empty.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CAwardshopShowBuyLevel")]
    public partial class S2CAwardshopShowBuyLevel : IExtensible
    {
        /// <summary>
        /// This field is declared ahead of the scalars but bound to tag 4 below. Wire order follows
        /// tag numbers, not field order, so moving this line changes nothing.
        /// </summary>
        private readonly System.Collections.Generic.List<S2CAwardshopAward> _shopItem = new System.Collections.Generic.List<S2CAwardshopAward>();
        private int _limitedSingleRole = default(int);
        [ProtoMember(1, IsRequired = true, Name = @"limitedSingleRole", DataFormat = DataFormat.TwosComplement)]
        public int limitedSingleRole
        {
            get { return _limitedSingleRole; }
            set { _limitedSingleRole = value; }
        }
        private int _costType = default(int);
        [ProtoMember(2, IsRequired = true, Name = @"costType", DataFormat = DataFormat.TwosComplement)]
        public int costType
        {
            get { return _costType; }
            set { _costType = value; }
        }
        private int _cost = default(int);
        [ProtoMember(3, IsRequired = true, Name = @"cost", DataFormat = DataFormat.TwosComplement)]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        [ProtoMember(4, Name = @"shopItem", DataFormat = DataFormat.Default)]
        public List<S2CAwardshopAward> shopItem
        {
            get { return _shopItem; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
