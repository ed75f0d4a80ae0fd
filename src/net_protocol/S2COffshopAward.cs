/*
 * Holds a single award record: a role name string and an integer item id, both required.
 * S2COffshopAwardList keeps these in order.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2COffshopAward")]
    public partial class S2COffshopAward : IExtensible
    {
      /// <summary>
      /// Strings go out as length-prefixed UTF-8; this field starts as null, not as an empty
      /// string.
      /// </summary>
      private string _roleName = default(string);
      [ProtoMember(1, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
      public string roleName
      {
        get { return _roleName; }
        set { _roleName = value; }
      }
      private int _itemId = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
      public int itemId
      {
        get { return _itemId; }
        set { _itemId = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
