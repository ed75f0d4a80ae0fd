/*
 * Carries three required values: a 64-bit item_id, an integer soul_id and a string data, all
 * written on every serialization.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulTame")]
    public partial class S2CSoulTame : IExtensible
    {
      /// <summary>
      /// Declared as a long, unlike the int soul_id beside it, so ids above 2,147,483,647 fit.
      /// </summary>
      private long _item_id = default(long);
      [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
      public long item_id
      {
        get { return _item_id; }
        set { _item_id = value; }
      }
      private int _soul_id = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"soul_id", DataFormat = DataFormat.TwosComplement)]
      public int soul_id
      {
        get { return _soul_id; }
        set { _soul_id = value; }
      }
      /// <summary>
      /// Sent as length-prefixed UTF-8 text; its contents are opaque here, and nothing in this type
      /// parses them.
      /// </summary>
      private string _data = default(string);
      [ProtoMember(3, IsRequired = true, Name = @"data", DataFormat = DataFormat.Default)]
      public string data
      {
        get { return _data; }
        set { _data = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
