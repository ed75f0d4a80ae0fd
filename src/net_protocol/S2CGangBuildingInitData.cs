/*
 * Carries an initial snapshot: gang buildings at tag 1 and Skill entries at tag 2. Both are
 * repeated, read-only lists that start empty and are filled during deserialization.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CGangBuildingInitData")]
    public partial class S2CGangBuildingInitData : IExtensible
    {
      private readonly System.Collections.Generic.List<S2CGangBuilding> _building = new System.Collections.Generic.List<S2CGangBuilding>();
      [ProtoMember(1, Name = @"building", DataFormat = DataFormat.Default)]
      public List<S2CGangBuilding> building
      {
        get { return _building; }
      }
      /// <summary>
      /// Each element is written as its own length-delimited tag 2 entry, so the order on the wire
      /// matches insertion order, and an empty list writes nothing.
      /// </summary>
      private readonly System.Collections.Generic.List<Skill> _skills = new System.Collections.Generic.List<Skill>();
      [ProtoMember(2, Name = @"skills", DataFormat = DataFormat.Default)]
      public List<Skill> skills
      {
        get { return _skills; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
