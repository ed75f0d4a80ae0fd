/*
 * Carries a single required integer, gameid, which is written even when it is 0.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CServerConfig")]
    public partial class S2CServerConfig : IExtensible
    {
      /// <summary>
      /// Encoded as a TwosComplement varint: values 0 to 127 take one byte, and negative values
      /// take ten.
      /// </summary>
      private int _gameid = default(int);
      [ProtoMember(1, IsRequired = true, Name = @"gameid", DataFormat = DataFormat.TwosComplement)]
      public int gameid
      {
        get { return _gameid; }
        set { _gameid = value; }
      }
        /// <summary>
        /// Keeps tags this contract does not define; it is allocated only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
