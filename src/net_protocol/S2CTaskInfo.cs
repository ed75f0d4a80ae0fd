/*
 * Defines the task list message: a repeated collection of per-task entries plus an optional help
 * string. Each entry pairs an activity id and task id with a current value, an xml_value, its
 * awards, a description and an is_award flag, all written by tag through protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol {
  [Serializable, ProtoContract(Name=@"S2CTaskInfo")]
  public class S2CTaskInfo : IExtensible {
    private ProtoBuf.IExtension extensionObject;
    private readonly List<PBTaskInfo> _item = new List<PBTaskInfo>();
    [ProtoMember(1, Name=@"item", DataFormat = DataFormat.Default)]
    public List<PBTaskInfo> item {
      get { return _item; }
    }

    /// <summary>
    /// The field starts as string.Empty to match DefaultValue, so a message read without tag 2
    /// leaves help empty rather than null.
    /// </summary>
    private string _help = string.Empty;
    /// <summary>
    /// Because the member is optional with a declared default, an empty string is not written at
    /// all, and any non-empty text is sent under tag 2.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"help", DataFormat = DataFormat.Default), DefaultValue("")]
    public string help {
      get { return _help; }
      set { _help = value; }
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name=@"PBTaskInfo")]
  public class PBTaskInfo : IExtensible {
    private long _activity_id;
    [ProtoMember(1, IsRequired = true, Name=@"activity_id", DataFormat = DataFormat.TwosComplement)]
    public long activity_id {
      get { return _activity_id; }
      set { _activity_id = value; }
    }

    private int _task_id;
    [ProtoMember(2, IsRequired = true, Name=@"task_id", DataFormat = DataFormat.TwosComplement)]
    public int task_id {
      get { return _task_id; }
      set { _task_id = value; }
    }

    private int _current_value;
    [ProtoMember(3, IsRequired = true, Name=@"current_value", DataFormat = DataFormat.TwosComplement)]
    public int current_value {
      get { return _current_value; }
      set { _current_value = value; }
    }

    private int _xml_value;
    [ProtoMember(4, IsRequired = true, Name=@"xml_value", DataFormat = DataFormat.TwosComplement)]
    public int xml_value {
      get { return _xml_value; }
      set { _xml_value = value; }
    }

    /// <summary>
    /// This is the only repeated field in the entry. It has no setter, so entries are added to the
    /// existing list, and decoding appends to it rather than replacing it.
    /// </summary>
    private readonly List<PBAward> _awards = new List<PBAward>();
    [ProtoMember(5, Name=@"awards", DataFormat = DataFormat.Default)]
    public List<PBAward> awards {
      get { return _awards; }
    }

    /// <summary>
    /// Unlike help, this field has no initialiser, so description is null on a fresh instance until
    /// it is assigned.
    /// </summary>
    private string _description;
    [ProtoMember(6, IsRequired = true, Name=@"description", DataFormat = DataFormat.Default)]
    public string description {
      get { return _description; }
      set { _description = value; }
    }

    private bool _is_award;
    [ProtoMember(7, IsRequired = true, Name=@"is_award", DataFormat = DataFormat.Default)]
    public bool is_award {
      get { return _is_award; }
      set { _is_award = value; }
    }

    private ProtoBuf.IExtension extensionObject;

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
