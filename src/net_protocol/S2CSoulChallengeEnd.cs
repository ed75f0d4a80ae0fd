/*
 * Reports the outcome of a soul challenge: an integer success value, the resulting S2CSoulContract
 * snapshot and a soul id, all three required.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulChallengeEnd")]
    public partial class S2CSoulChallengeEnd : IExtensible
    {
      /// <summary>
      /// Sent as an int varint rather than a bool, and nothing here limits its values to 0 and 1.
      /// </summary>
      private int _success = default(int);
      [ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = DataFormat.TwosComplement)]
      public int success
      {
        get { return _success; }
        set { _success = value; }
      }
      /// <summary>
      /// The same contract type is nested in S2CSoulDirectGet, S2CSoulDraw and S2CSoulEject; it is
      /// null until assigned or read.
      /// </summary>
      private S2CSoulContract _soul_contract = null;
      [ProtoMember(2, IsRequired = true, Name = @"soul_contract", DataFormat = DataFormat.Default)]
      public S2CSoulContract soul_contract
      {
        get { return _soul_contract; }
        set { _soul_contract = value; }
      }
      private int _soul_id = default(int);
      [ProtoMember(3, IsRequired = true, Name = @"soul_id", DataFormat = DataFormat.TwosComplement)]
      public int soul_id
      {
        get { return _soul_id; }
        set { _soul_id = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
