/*
 * Holds a server-to-client message with three optional int fields (current_unique_skill_times,
 * left_cd, scene_id) and a repeated list of PlayerAttr entries. Field numbers 1 to 4 follow the
 * names' alphabetical order, and these numbers, not the property order, fix the wire layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CBossEnter")]
    public partial class S2CBossEnter : global::ProtoBuf.IExtensible
    {
        public S2CBossEnter() {}

        /// <summary>
        /// 0 is the default and is omitted on write, so a missing field and an explicit 0 both read
        /// back as 0.
        /// </summary>
        private int _current_unique_skill_times = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"current_unique_skill_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int current_unique_skill_times
        {
            get { return _current_unique_skill_times; }
            set { _current_unique_skill_times = value; }
        }

        /// <summary>
        /// TwosComplement stores a negative left_cd as a ten-byte varint; a value of 0 is not sent.
        /// </summary>
        private int _left_cd = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"left_cd", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_cd
        {
            get { return _left_cd; }
            set { _left_cd = value; }
        }

        /// <summary>
        /// Field 3 is repeated; each PlayerAttr is its own sub-message, and a read appends to this
        /// getter-only list.
        /// </summary>
        private readonly List<PlayerAttr> _players = new List<PlayerAttr>();
        [ProtoMember(3, Name=@"players", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> players
        {
            get { return _players; }
        }

        /// <summary>
        /// Field 4 follows the same default rule: a scene_id of 0 is never written.
        /// </summary>
        private int _scene_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        /// <summary>
        /// Keeps unknown fields so they survive a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
