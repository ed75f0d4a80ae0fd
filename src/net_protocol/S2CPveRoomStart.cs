/*
 * Tells the client that a PvE room is starting, carrying per-player attributes plus room_id,
 * scene_id and tower_index. Each scalar is an optional varint that is left off the wire when zero,
 * so a reader cannot tell zero from absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveRoomStart")]
    public partial class S2CPveRoomStart : global::ProtoBuf.IExtensible
    {
        public S2CPveRoomStart() {}

        /// <summary>
        /// Never null and never replaced. Reading adds one PlayerAttr per entry, in wire order, so
        /// merging into a reused instance keeps entries from earlier reads.
        /// </summary>
        private readonly List<PlayerAttr> _player_attrs = new List<PlayerAttr>();
        [ProtoMember(1, Name=@"player_attrs", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> player_attrs
        {
            get { return _player_attrs; }
        }

        private int _room_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        /// <summary>
        /// Field 4 follows the same zero-omission rule as room_id and scene_id.
        /// </summary>
        private int _tower_index = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"tower_index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int tower_index
        {
            get { return _tower_index; }
            set { _tower_index = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
