/*
 * Holds one award entry: the integers index, cardGroup, count and item_id plus a nested PBString
 * award, all five required. S2CTLAwardList collects these in order.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CTLAward")]
    public partial class S2CTLAward : IExtensible
    {
      private int _index = default(int);
      [ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
      public int index
      {
        get { return _index; }
        set { _index = value; }
      }
      private int _cardGroup = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"cardGroup", DataFormat = DataFormat.TwosComplement)]
      public int cardGroup
      {
        get { return _cardGroup; }
        set { _cardGroup = value; }
      }
      private int _count = default(int);
      [ProtoMember(3, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
      public int count
      {
        get { return _count; }
        set { _count = value; }
      }
      /// <summary>
      /// The nested message starts null; once set, it is written as a length-delimited sub-message
      /// under tag 4.
      /// </summary>
      private PBString _award = null;
      [ProtoMember(4, IsRequired = true, Name = @"award", DataFormat = DataFormat.Default)]
      public PBString award
      {
        get { return _award; }
        set { _award = value; }
      }
      /// <summary>
      /// Tags need not follow field order, and a reader that lacks tag 5 keeps it in its extension
      /// object instead of dropping it.
      /// </summary>
      private int _item_id = default(int);
      [ProtoMember(5, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
      public int item_id
      {
        get { return _item_id; }
        set { _item_id = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
