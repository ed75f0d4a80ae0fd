/*
 * Pairs a required eject_pos integer at tag 1 with the updated S2CSoulContract at tag 2.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulEject")]
    public partial class S2CSoulEject : IExtensible
    {
      private int _eject_pos = default(int);
      [ProtoMember(1, IsRequired = true, Name = @"eject_pos", DataFormat = DataFormat.TwosComplement)]
      public int eject_pos
      {
        get { return _eject_pos; }
        set { _eject_pos = value; }
      }
      /// <summary>
      /// Nested as a length-delimited sub-message; optional fields inside it that are 0 are omitted
      /// from that payload too.
      /// </summary>
      private S2CSoulContract _soul_contract = null;
      [ProtoMember(2, IsRequired = true, Name = @"soul_contract", DataFormat = DataFormat.Default)]
      public S2CSoulContract soul_contract
      {
        get { return _soul_contract; }
        set { _soul_contract = value; }
      }
        /// <summary>
        /// Holds unrecognised fields so they survive a read and re-write; it is created on demand
        /// when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
