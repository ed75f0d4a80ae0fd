/*
 * Holds the state of a soul contract: repeated PBSoul entries, an optional challenge_soul, a
 * repeated list of integer collections, and optional state and display values. The three optional
 * ints default to 0 and are left off the wire when they are 0, so 0 also means "not sent". It is
 * nested in S2CSoulChallengeEnd, S2CSoulDirectGet, S2CSoulDraw and S2CSoulEject.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using net_protocol;
using System.ComponentModel;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"S2CSoulContract")]
    public partial class S2CSoulContract : IExtensible
    {
        private readonly System.Collections.Generic.List<PBSoul> _optional_souls = new System.Collections.Generic.List<PBSoul>();
        [ProtoMember(1, Name = @"optional_souls", DataFormat = DataFormat.Default)]
        public List<PBSoul> optional_souls
        {
            get { return _optional_souls; }
        }

      private int _challenge_soul = default(int);
      [DefaultValue(default(int))]
      [ProtoMember(2, IsRequired = false, Name = @"challenge_soul", DataFormat = DataFormat.TwosComplement)]
      public int challenge_soul
      {
        get { return _challenge_soul; }
        set { _challenge_soul = value; }
      }
      /// <summary>
      /// The list is not packed: each integer is written as its own tag 3 varint, so three values
      /// cost three tag bytes plus the values. Duplicates and order are kept exactly as sent.
      /// </summary>
      private readonly System.Collections.Generic.List<int> _collections = new System.Collections.Generic.List<int>();
      [ProtoMember(3, Name = @"collections", DataFormat = DataFormat.TwosComplement)]
      public List<int> collections
      {
        get { return _collections; }
      }
    
      private int _state = default(int);
      [DefaultValue(default(int))]
      [ProtoMember(4, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
      public int state
      {
        get { return _state; }
        set { _state = value; }
      }
      /// <summary>
      /// The attributes here are listed in a different order from the properties above, which has
      /// no effect because DefaultValue and ProtoMember are read independently.
      /// </summary>
      private int _display = default(int);
      [ProtoMember(5, IsRequired = false, Name = @"display", DataFormat = DataFormat.TwosComplement)]
      [DefaultValue(default(int))]
      public int display
      {
        get { return _display; }
        set { _display = value; }
      }
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
