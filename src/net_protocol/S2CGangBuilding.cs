/*
 * Describes one building of a gang: a 64-bit gang id plus three required integers for category,
 * level and bound skill type. Every member is required, so all four are written even when they are
 * zero. Instances arrive as a list inside S2CGangBuildingInitData or singly inside
 * S2CGangBuildingUpgrade.
 */
using System;
using ProtoBuf;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CGangBuilding")]
    public partial class S2CGangBuilding : IExtensible
    {
      /// <summary>
      /// Encoded as a varint long: a positive id up to 127 takes one byte, while any negative value
      /// takes ten.
      /// </summary>
      private long _gang_id = default(long);
      [ProtoMember(1, IsRequired = true, Name = @"gang_id", DataFormat = DataFormat.TwosComplement)]
      public long gang_id
      {
        get { return _gang_id; }
        set { _gang_id = value; }
      }
      private int _building_category = default(int);
      [ProtoMember(2, IsRequired = true, Name = @"building_category", DataFormat = DataFormat.TwosComplement)]
      public int building_category
      {
        get { return _building_category; }
        set { _building_category = value; }
      }
      private int _building_level = default(int);
      [ProtoMember(3, IsRequired = true, Name = @"building_level", DataFormat = DataFormat.TwosComplement)]
      public int building_level
      {
        get { return _building_level; }
        set { _building_level = value; }
      }
      private int _binding_skill_type = default(int);
      [ProtoMember(4, IsRequired = true, Name = @"binding_skill_type", DataFormat = DataFormat.TwosComplement)]
      public int binding_skill_type
      {
        get { return _binding_skill_type; }
        set { _binding_skill_type = value; }
      }
        private IExtension extensionObject;
    
        /// <summary>
        /// Holds fields this contract does not define so they survive a read and re-write; it is
        /// created lazily only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
