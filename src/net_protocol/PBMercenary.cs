/*
 * Defines the protobuf-net wire contract for one mercenary record, where each property is matched
 * on the wire by its ProtoMember tag number, 1 to 19, not by its name. The scalars are plain
 * holders with no validation. The three lists are filled in place during deserialization. Any tags
 * this class does not declare are kept in the extension object, so they survive a read followed by
 * a rewrite.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace net_protocol
{

    /// <summary>
    /// The contract Name matters for schema output only, because the binary format carries tag
    /// numbers. Renaming the class or a property keeps old data readable, but renumbering a
    /// ProtoMember does not.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBMercenary")]
    public class PBMercenary : global::ProtoBuf.IExtensible
    {
        private int _slot;
        /// <summary>
        /// IsRequired = true makes protobuf-net write this tag even when the value is 0, so a slot
        /// of 0 still appears on the wire. The same holds for every non-list member of this class
        /// except tag 19.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private int _level;
        /// <summary>
        /// TwosComplement is a plain varint, so small non-negative values take one or two bytes.
        /// Any negative int takes ten bytes, because no zigzag step is applied.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private long _exp;
        /// <summary>
        /// Tags 3 and 7 are both required 64-bit fields but are independent on the wire, and
        /// nothing here keeps exp and experience in step.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private int _mercenary_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"mercenary_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mercenary_id
        {
            get { return _mercenary_id; }
            set { _mercenary_id = value; }
        }
        private int _selected;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"selected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
        private PBMercenaryEncourageValue _encourageValue;
        /// <summary>
        /// Written as a nested length-delimited message under tag 6, with its inner layout set by
        /// the PBMercenaryEncourageValue contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"encourageValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBMercenaryEncourageValue encourageValue
        {
            get { return _encourageValue; }
            set { _encourageValue = value; }
        }
        private long _experience;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long experience
        {
            get { return _experience; }
            set { _experience = value; }
        }
        private int _star;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private int _recruitTime;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"recruitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int recruitTime
        {
            get { return _recruitTime; }
            set { _recruitTime = value; }
        }
        /// <summary>
        /// Readonly and getter-only: protobuf-net appends each decoded tag-10 element to this
        /// existing list. Merging into an object that already has skills adds to them rather than
        /// replacing them, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBMercenarySkill> _skills = new global::System.Collections.Generic.List<PBMercenarySkill>();
        [global::ProtoBuf.ProtoMember(10, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBMercenarySkill> skills
        {
            get { return _skills; }
        }

        private int _potential_life;
        /// <summary>
        /// Tags 11 to 15 are five required ints, each sent even when 0, so a receiver always sees
        /// all five potentials.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"potential_life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potential_life
        {
            get { return _potential_life; }
            set { _potential_life = value; }
        }
        private int _potential_physics_attack;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"potential_physics_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potential_physics_attack
        {
            get { return _potential_physics_attack; }
            set { _potential_physics_attack = value; }
        }
        private int _potential_physics_defence;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"potential_physics_defence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potential_physics_defence
        {
            get { return _potential_physics_defence; }
            set { _potential_physics_defence = value; }
        }
        private int _potential_magic_attack;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"potential_magic_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potential_magic_attack
        {
            get { return _potential_magic_attack; }
            set { _potential_magic_attack = value; }
        }
        private int _potential_magic_defence;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"potential_magic_defence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int potential_magic_defence
        {
            get { return _potential_magic_defence; }
            set { _potential_magic_defence = value; }
        }
        private int _skill_slot;
        /// <summary>
        /// Required like the other scalars, so a skill_slot of 0 is transmitted explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"skill_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skill_slot
        {
            get { return _skill_slot; }
            set { _skill_slot = value; }
        }
        /// <summary>
        /// Follows the same append-in-place rule as skills. initiative_skills and talent_skills
        /// share the Skill element type but are kept apart only by tags 17 and 18.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Skill> _initiative_skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(17, Name = @"initiative_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> initiative_skills
        {
            get { return _initiative_skills; }
        }

        private readonly global::System.Collections.Generic.List<Skill> _talent_skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(18, Name = @"talent_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> talent_skills
        {
            get { return _talent_skills; }
        }

        private bool _soul_is_open;
        /// <summary>
        /// The only optional scalar in this contract. With DefaultValue false, protobuf-net omits
        /// the tag when the value is false, and a message lacking tag 19 reads back as false, so
        /// false and absent cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"soul_is_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool soul_is_open
        {
            get { return _soul_is_open; }
            set { _soul_is_open = value; }
        }
        /// <summary>
        /// Holds tags this class does not declare, gathered while deserializing so they are written
        /// back out. GetExtensionObject creates the holder only when createIfMissing is true;
        /// otherwise it can return null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
