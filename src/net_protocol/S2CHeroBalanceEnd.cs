/*
 * Defines protobuf-net message contracts for a hero-balance exchange: an end result with a win
 * flag and score, a shop holding a repeated list of item entries (each with id, count and cost),
 * and a monster life update keyed by a 64-bit id. The classes only hold fields. The ProtoBuf
 * serializer reads and writes them by the tag numbers on the members, and each class keeps an
 * extension slot so that unrecognised fields survive a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
  [Serializable, ProtoContract(Name=@"S2CHeroBalanceEnd")]
  public class S2CHeroBalanceEnd : IExtensible {
    private bool _is_win;
    /// <summary>
    /// IsRequired makes the serializer write the flag even when it holds false, its default value,
    /// instead of leaving it out.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"is_win", DataFormat = DataFormat.Default)]
    public bool is_win {
      get { return _is_win; }
      set { _is_win = value; }
    }

    private int _score;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so a small positive score is compact (5
    /// takes one byte), while any negative score, such as -1, is sign-extended and takes ten bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = DataFormat.TwosComplement)]
    public int score {
      get { return _score; }
      set { _score = value; }
    }

    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The explicit interface implementation keeps this off the public surface. When the serializer
    /// calls it with createIfMissing true, the helper lazily allocates the store that holds unknown
    /// tags read from the wire.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"S2CHeroBalanceShop")]
  public class S2CHeroBalanceShop : IExtensible {
    /// <summary>
    /// The list is readonly with a getter only, so it is never null. Callers fill it with Add, and
    /// deserialization appends decoded entries to this same list.
    /// </summary>
    private readonly List<S2CHeroBalanceShopItem> _item = new List<S2CHeroBalanceShopItem>();
    [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
    public List<S2CHeroBalanceShopItem> item {
      get { return _item; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"S2CHeroBalanceShopItem")]
  public class S2CHeroBalanceShopItem : IExtensible {
    private int _item_id;
    [ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
    public int item_id {
      get { return _item_id; }
      set { _item_id = value; }
    }

    private int _count;
    [ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = DataFormat.TwosComplement)]
    public int count {
      get { return _count; }
      set { _count = value; }
    }

    private int _cost;
    [ProtoMember(3, IsRequired = true, Name=@"cost", DataFormat = DataFormat.TwosComplement)]
    public int cost {
      get { return _cost; }
      set { _cost = value; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"S2CHeroBalanceLife")]
  public class S2CHeroBalanceLife : IExtensible {
    private long _monster_id;
    /// <summary>
    /// This is a 64-bit signed varint, so any long id fits, but a negative id costs ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"monster_id", DataFormat = DataFormat.TwosComplement)]
    public long monster_id {
      get { return _monster_id; }
      set { _monster_id = value; }
    }

    private int _life;
    [ProtoMember(2, IsRequired = true, Name=@"life", DataFormat = DataFormat.TwosComplement)]
    public int life {
      get { return _life; }
      set { _life = value; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
