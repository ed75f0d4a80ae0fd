/*
 * Request reporting the outcome of leaving a scene: a boss id, combo level, pass flag, money,
 * scene id, star, type and time as int varints, plus a repeated list of PBMonsterCount messages
 * under tag 5. Zero ints are omitted. Each list element is written as its own length-prefixed
 * entry, so an empty list adds no bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SOutScene")]
    public partial class C2SOutScene : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net uses this constructor before filling fields, and the monster list already
        /// exists at that point.
        /// </summary>
        public C2SOutScene() {}

        private int _boss_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"boss_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        private int _combo_level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"combo_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        private int _is_pass = default(int);
        /// <summary>
        /// is_pass is an int, so any value passes through. Only 0 is omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"is_pass", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_pass
        {
            get { return _is_pass; }
            set { _is_pass = value; }
        }

        private int _money = default(int);
        /// <summary>
        /// A money value of 100 encodes as 0x20 0x64. Negative amounts take ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }

        /// <summary>
        /// The list is readonly and has no setter. protobuf-net adds decoded elements into this
        /// existing list, and callers fill it with Add rather than replacing it.
        /// </summary>
        private readonly List<PBMonsterCount> _monsters = new List<PBMonsterCount>();
        /// <summary>
        /// With no IsRequired or DefaultValue, the list is written whenever it has elements: each
        /// entry gets key byte 0x2A and its own length. Three monsters produce three such entries.
        /// </summary>
        [ProtoMember(5, Name=@"monsters", DataFormat = DataFormat.Default)]
        public List<PBMonsterCount> monsters
        {
            // Callers receive the live list, so changes made to it are what gets serialized.
            get { return _monsters; }
        }

        private int _scene_id = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private int _star = default(int);
        /// <summary>
        /// A star value of 3 encodes as 0x38 0x03.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private int _type = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _user_time = default(int);
        /// <summary>
        /// user_time uses key 0x48 (9 &lt;&lt; 3). A value of 0 is not sent.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name=@"user_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int user_time
        {
            get { return _user_time; }
            set { _user_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
