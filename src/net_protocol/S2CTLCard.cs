/*
 * Describes one card slot: two required booleans, bopen and isavailable, plus optional integers
 * count, itemId and group that are omitted when they are 0. The booleans are always written, so
 * false is sent explicitly. An unset count, itemId or group cannot be told apart from 0 on read.
 */
using System;
using ProtoBuf;
using net_protocol;
using System.ComponentModel;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CTLCard")]
    public partial class S2CTLCard : IExtensible
    {
      /// <summary>
      /// On the wire a bool is a one-byte varint: false is 0 and true is 1.
      /// </summary>
      private bool _bopen = default(bool);
      [ProtoMember(1, IsRequired = true, Name = @"bopen", DataFormat = DataFormat.Default)]
      public bool bopen
      {
        get { return _bopen; }
        set { _bopen = value; }
      }
      private int _count = default(int);
      [DefaultValue(default(int))]
      [ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = DataFormat.TwosComplement)]
      public int count
      {
        get { return _count; }
        set { _count = value; }
      }
      private int _itemId = default(int);
      [DefaultValue(default(int))]
      [ProtoMember(3, IsRequired = false, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
      public int itemId
      {
        get { return _itemId; }
        set { _itemId = value; }
      }
      private bool _isavailable = default(bool);
      [ProtoMember(4, IsRequired = true, Name = @"isavailable", DataFormat = DataFormat.Default)]
      public bool isavailable
      {
        get { return _isavailable; }
        set { _isavailable = value; }
      }
      /// <summary>
      /// With a default of 0, a group of 0 never reaches the wire, and a reader gets 0 either way.
      /// </summary>
      private int _group = default(int);
      [DefaultValue(default(int))]
      [ProtoMember(5, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement)]
      public int group
      {
        get { return _group; }
        set { _group = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
