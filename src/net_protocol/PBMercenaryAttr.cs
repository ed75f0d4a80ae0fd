/*
 * Carries a mercenary's id, name, occupation, level, slot, a nested PlayerBattleAttr and two Skill
 * lists as a protobuf-net message in which every member is optional. A scalar equal to its
 * DefaultValue is not written, so a zero level or an empty name costs no bytes and reads back as
 * that same default. Unlike PBMercenary, whose scalars are required, a receiver here cannot tell a
 * zero from an absent field.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace net_protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBMercenaryAttr")]
    public class PBMercenaryAttr : global::ProtoBuf.IExtensible
    {
        private int _mercenary_id;
        /// <summary>
        /// With DefaultValue 0, an id of 0 is skipped when writing, so 0 and a missing tag 1
        /// deserialize identically.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mercenary_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mercenary_id
        {
            get { return _mercenary_id; }
            set { _mercenary_id = value; }
        }
        /// <summary>
        /// Initialized to empty so it matches DefaultValue(""). An empty name is not written, and a
        /// message without tag 2 leaves it empty rather than null.
        /// </summary>
        private string _role_name = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        private int _occupation;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private PlayerBattleAttr _battleAttr;
        /// <summary>
        /// Stays null unless tag 5 arrives, and a null value is not written, so code reading
        /// battleAttr has to allow for null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"battleAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerBattleAttr battleAttr
        {
            get { return _battleAttr; }
            set { _battleAttr = value; }
        }
        /// <summary>
        /// Getter-only list that protobuf-net fills by appending. These are tags 6 and 7, not the
        /// 10, 17 and 18 used by PBMercenary, so the two contracts do not decode each other's skill
        /// lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Skill> _skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(6, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> skills
        {
            get { return _skills; }
        }

        private readonly global::System.Collections.Generic.List<Skill> _talent_skills = new global::System.Collections.Generic.List<Skill>();
        [global::ProtoBuf.ProtoMember(7, Name = @"talent_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Skill> talent_skills
        {
            get { return _talent_skills; }
        }

        private int _slot;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        /// <summary>
        /// Keeps unrecognized tags so they round-trip through a read and rewrite; created lazily on
        /// request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
