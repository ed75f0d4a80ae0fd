/*
 * Reports a building upgrade: the updated S2CGangBuilding is nested at tag 1, and a required
 * integer gang_exp sits at tag 2.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CGangBuildingUpgrade")]
    public partial class S2CGangBuildingUpgrade : IExtensible
    {
      /// <summary>
      /// Starts null and stays null unless it is assigned or read from tag 1, so callers should
      /// check it before use.
      /// </summary>
      private S2CGangBuilding _building = null;
      [ProtoMember(1, IsRequired = true, Name = @"building", DataFormat = DataFormat.Default)]
      public S2CGangBuilding building
      {
        get { return _building; }
        set { _building = value; }
      }
      private int _gang_exp = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"gang_exp", DataFormat = DataFormat.TwosComplement)]
      public int gang_exp
      {
        get { return _gang_exp; }
        set { _gang_exp = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
