/*
 * Defines message contracts for a holiday award listing and for the result of claiming one. The
 * list message carries title and content text, a flat list of awards and a list of grouped awards.
 * Each group pairs an index with item ids and a description, and the claim result carries two
 * award lists. All lists are read-only references filled in place, and each class keeps an
 * extension slot for unknown tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
  [Serializable, ProtoContract(Name=@"S2CHolidayAwardList")]
  public class S2CHolidayAwardList : IExtensible {
    private string _title;
    /// <summary>
    /// Title and content use tags 3 and 4 although they are declared first. Wire identity and write
    /// order follow the tag numbers, so renumbering breaks compatibility with the peer while
    /// reordering declarations does not.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"title", DataFormat = DataFormat.Default)]
    public string title {
      get { return _title; }
      set { _title = value; }
    }

    private string _content;
    [ProtoMember(4, IsRequired = true, Name=@"content", DataFormat = DataFormat.Default)]
    public string content {
      get { return _content; }
      set { _content = value; }
    }

    private readonly List<PBAward> _awards = new List<PBAward>();
    /// <summary>
    /// 奖励内容
    /// </summary>
    [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
    public List<PBAward> awards {
      get { return _awards; }
    }

    private readonly List<S2CHolidayAward> _group_awards = new List<S2CHolidayAward>();
    [ProtoMember(2, Name=@"group_awards", DataFormat = DataFormat.Default)]
    public List<S2CHolidayAward> group_awards {
      get { return _group_awards; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"S2CHolidayAward")]
  public class S2CHolidayAward : IExtensible {
    private int _index;
    [ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    public int index {
      get { return _index; }
      set { _index = value; }
    }

    private readonly List<int> _item_ids = new List<int>();
    /// <summary>
    /// 道具
    /// </summary>
    [ProtoMember(2, Name=@"item_ids", DataFormat = DataFormat.TwosComplement)]
    public List<int> item_ids {
      get { return _item_ids; }
    }

    private PBString _desc;
    [ProtoMember(3, IsRequired = true, Name=@"desc", DataFormat = DataFormat.Default)]
    public PBString desc {
      get { return _desc; }
      set { _desc = value; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"S2CHolidayAwardGet")]
  public class S2CHolidayAwardGet : IExtensible {
    /// <summary>
    /// Words and awards share the PBAward element type but use separate tags 1 and 2, so the
    /// receiver tells them apart only by tag.
    /// </summary>
    private readonly List<PBAward> _words = new List<PBAward>();
    [ProtoMember(1, Name=@"words", DataFormat = DataFormat.Default)]
    public List<PBAward> words {
      get { return _words; }
    }

    private readonly List<PBAward> _awards = new List<PBAward>();
    [ProtoMember(2, Name=@"awards", DataFormat = DataFormat.Default)]
    public List<PBAward> awards {
      get { return _awards; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
