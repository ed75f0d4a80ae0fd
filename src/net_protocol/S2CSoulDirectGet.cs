/*
 * Carries the obtained soul_id and the updated S2CSoulContract, both required. The nested type is
 * the same one the other S2CSoul replies use.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulDirectGet")]
    public partial class S2CSoulDirectGet : IExtensible
    {
      private int _soul_id = default(int);
      [ProtoMember(1, IsRequired = true, Name = @"soul_id", DataFormat = DataFormat.TwosComplement)]
      public int soul_id
      {
        get { return _soul_id; }
        set { _soul_id = value; }
      }
      /// <summary>
      /// Null until it is set or read; dereferencing it while it is null throws, so callers must
      /// check it before reaching its lists.
      /// </summary>
      private S2CSoulContract _soul_contract = null;
      [ProtoMember(2, IsRequired = true, Name = @"soul_contract", DataFormat = DataFormat.Default)]
      public S2CSoulContract soul_contract
      {
        get { return _soul_contract; }
        set { _soul_contract = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
