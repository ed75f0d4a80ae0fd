/*
 * Defines a message with a repeated PBExchangeGoods list (tag 1) and three optional ints, page,
 * total_count and total_page (tags 2 to 4), all read and written through the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CExchangeGoodsList")]
    public partial class S2CExchangeGoodsList : global::ProtoBuf.IExtensible
    {
        public S2CExchangeGoodsList() {}

        /// <summary>
        /// Item order on the wire is kept in the list, and an empty list sends no tag-1 records.
        /// </summary>
        private readonly List<PBExchangeGoods> _exchange_goods = new List<PBExchangeGoods>();
        [ProtoMember(1, Name=@"exchange_goods", DataFormat = DataFormat.Default)]
        public List<PBExchangeGoods> exchange_goods
        {
            get { return _exchange_goods; }
        }

        /// <summary>
        /// Zero is the declared default and is not sent, so a reader gets 0 both for page 0 and for
        /// an absent page.
        /// </summary>
        private int _page = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        /// <summary>
        /// Nothing here ties total_count or total_page to the list length or to each other; any
        /// check between them is left to the reader.
        /// </summary>
        private int _total_count = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"total_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_count
        {
            get { return _total_count; }
            set { _total_count = value; }
        }

        private int _total_page = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"total_page", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
