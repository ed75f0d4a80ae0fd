/*
 * Declares two protobuf-net message contracts for putting a gem into a slot and taking it out
 * again. Each property is tied to a fixed field number, so the wire format depends on those
 * numbers and not on the property names. Both messages keep any fields they do not recognise in a
 * lazily created extension object.
 */
namespace net_protocol
{
  /// <summary>
  /// The embed request is the only one of the two that names the gem, so its item id takes field 3
  /// and pushes the flag to field 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGemEmbed")]
  public class C2SGemEmbed : global::ProtoBuf.IExtensible
  {
    public C2SGemEmbed() {}
    
    private int _part_id;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is 0. TwosComplement encodes it
    /// as a plain varint, so a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"part_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int part_id
    {
      get { return _part_id; }
      set { _part_id = value; }
    }
    private int _gem_slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gem_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gem_slot
    {
      get { return _gem_slot; }
      set { _gem_slot = value; }
    }
    /// <summary>
    /// The id is 64-bit, unlike the other ids, so values beyond the int range survive the round
    /// trip.
    /// </summary>
    private long _gem_item_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gem_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gem_item_id
    {
      get { return _gem_item_id; }
      set { _gem_item_id = value; }
    }
    private int _mercenary_slot;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"mercenary_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mercenary_slot
    {
      get { return _mercenary_slot; }
      set { _mercenary_slot = value; }
    }
    /// <summary>
    /// The flag is optional with a default of false, so false is left off the wire and an absent
    /// field reads back as false.
    /// </summary>
    private bool _is_red_equip_gem = default(bool);
    [global::System.ComponentModel.DefaultValue(default(bool))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_red_equip_gem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_red_equip_gem
    {
      get { return _is_red_equip_gem; }
      set { _is_red_equip_gem = value; }
    }
    /// <summary>
    /// The extension object stays null until a caller passes createIfMissing as true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This carries the same slot fields as the embed request but no item id. The gem is located by
  /// part, slot and mercenary slot alone.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGemUnload")]
  public class C2SGemUnload : global::ProtoBuf.IExtensible
  {
    public C2SGemUnload() {}
    
    private int _part_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"part_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int part_id
    {
      get { return _part_id; }
      set { _part_id = value; }
    }
    private int _gem_slot;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gem_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gem_slot
    {
      get { return _gem_slot; }
      set { _gem_slot = value; }
    }
    private int _mercenary_slot;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mercenary_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mercenary_slot
    {
      get { return _mercenary_slot; }
      set { _mercenary_slot = value; }
    }
    /// <summary>
    /// The flag is field 4 here but field 5 in the embed request, so the two messages' field
    /// numbers cannot be swapped.
    /// </summary>
    private bool _is_red_equip_gem = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_red_equip_gem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_red_equip_gem
    {
      get { return _is_red_equip_gem; }
      set { _is_red_equip_gem = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
