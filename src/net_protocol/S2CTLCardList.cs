/*
 * Holds a list of S2CTLCard entries followed by four required integers: refreshCost,
 * singleCardPrice, refreshCount and refreshLtd. The cards list is read-only and is appended to on
 * deserialize. The four scalars are always written, so a price or count of 0 is sent explicitly
 * rather than omitted.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CTLCardList")]
    public partial class S2CTLCardList : IExtensible
    {
        private readonly System.Collections.Generic.List<S2CTLCard> _cards = new System.Collections.Generic.List<S2CTLCard>();
        [ProtoMember(1, Name = @"cards", DataFormat = DataFormat.Default)]
        public List<S2CTLCard> cards
        {
            get { return _cards; }
        }

      /// <summary>
      /// Encoded as an int varint: a cost of 100 fits in one byte, while 300 takes two, since
      /// values from 128 to 16,383 need two bytes.
      /// </summary>
      private int _refreshCost = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"refreshCost", DataFormat = DataFormat.TwosComplement)]
      public int refreshCost
      {
        get { return _refreshCost; }
        set { _refreshCost = value; }
      }
      private int _singleCardPrice = default(int);
      [ProtoMember(3, IsRequired = true, Name = @"singleCardPrice", DataFormat = DataFormat.TwosComplement)]
      public int singleCardPrice
      {
        get { return _singleCardPrice; }
        set { _singleCardPrice = value; }
      }
      /// <summary>
      /// Nothing here relates refreshCount to refreshLtd or checks either value for range.
      /// </summary>
      private int _refreshCount = default(int);
      [ProtoMember(4, IsRequired = true, Name = @"refreshCount", DataFormat = DataFormat.TwosComplement)]
      public int refreshCount
      {
        get { return _refreshCount; }
        set { _refreshCount = value; }
      }
      private int _refreshLtd = default(int);
      [ProtoMember(5, IsRequired = true, Name = @"refreshLtd", DataFormat = DataFormat.TwosComplement)]
      public int refreshLtd
      {
        get { return _refreshLtd; }
        set { _refreshLtd = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
