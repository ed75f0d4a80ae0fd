/*
 * Describes the shop state: a 64-bit promoId, two required integers beginTime and lastTime, an
 * optional nested award list and a repeated list of S2COffshopItem entries. The required scalars
 * are always written, the award list only when it is non-null, and the item list only when it is
 * non-empty. The backing fields for tags 4 and 5 are declared above the properties they serve.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2COffshopShow")]
    public partial class S2COffshopShow : IExtensible
    {
        /// <summary>
        /// Null means no award list. Because the member is not required and has a default of null,
        /// a null value is omitted, and a payload without tag 4 leaves the field null.
        /// </summary>
        private S2COffshopAwardList _awardList = null;
        private readonly System.Collections.Generic.List<S2COffshopItem> _shopItem = new System.Collections.Generic.List<S2COffshopItem>();
        private long _promoId = default(long);
        [ProtoMember(1, IsRequired = true, Name = @"promoId", DataFormat = DataFormat.TwosComplement)]
        public long promoId
        {
            get { return _promoId; }
            set { _promoId = value; }
        }
        private int _beginTime = default(int);
        [ProtoMember(2, IsRequired = true, Name = @"beginTime", DataFormat = DataFormat.TwosComplement)]
        public int beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }
        private int _lastTime = default(int);
        [ProtoMember(3, IsRequired = true, Name = @"lastTime", DataFormat = DataFormat.TwosComplement)]
        public int lastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }
        [ProtoMember(4, IsRequired = false, Name = @"awardList", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public S2COffshopAwardList awardList
        {
            get { return _awardList; }
            set { _awardList = value; }
        }
        [ProtoMember(5, Name = @"shopItem", DataFormat = DataFormat.Default)]
        public List<S2COffshopItem> shopItem
        {
            get { return _shopItem; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
    }
}
