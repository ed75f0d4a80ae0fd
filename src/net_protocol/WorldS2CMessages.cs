/*
 * Defines three server-to-client message contracts for protobuf-net: a castle-pass result, a
 * field-boss ending and a PvE room-pass result. Each property is bound to a numbered field through
 * ProtoMember, and the numbers, not the property names, identify fields on the wire, so they must
 * match the sender's schema. Each class also keeps an extension object, through which protobuf-net
 * holds fields this schema does not declare. Scalar properties are plain get/set pairs over
 * private backing fields.
 */
using System;
using System.Collections.Generic;

namespace net_protocol
{
    /// <summary>
    /// Castle-pass result carrying six required int32 fields, numbered 1 to 6.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract(Name = "WorldS2CCastlePassed")]
    public class WorldS2CCastlePassed : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing fields start at 0, which is the value a property reads as until a field sets it.
        /// </summary>
        private int _result;
        private int _room_id;
        private int _scene_id;
        private int _combo_level;
        private int _group;
        private int _lost;
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation. protobuf-net calls it to store and fetch
        /// unrecognised fields, and Extensible.GetExtensionObject creates the holder in
        /// extensionObject only when createIfMissing is true.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// IsRequired makes protobuf-net write the field even when it holds 0. TwosComplement is a
        /// plain varint, so a negative value takes ten bytes, unlike ZigZag encoding.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = "result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = "room_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = "scene_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = "combo_level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = "group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = "lost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int lost
        {
            get { return _lost; }
            set { _lost = value; }
        }
    }

    /// <summary>
    /// Field-boss ending with three repeated award lists, a kill flag and the killer's name.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract(Name = "WorldS2CFieldBossEnd")]
    public class WorldS2CFieldBossEnd : ProtoBuf.IExtensible
    {
        private bool _kill_boss;
        private string _killer_name;
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The lists are readonly and have no setters; protobuf-net fills repeated fields by adding
        /// to the list the getter returns, so they are never null and start empty.
        /// </summary>
        private readonly List<PBAward> _common_awards = new List<PBAward>();
        private readonly List<PBAward> _kill_awards = new List<PBAward>();
        private readonly List<PBAward> _damage_awards = new List<PBAward>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, Name = "common_awards", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<PBAward> common_awards
        {
            get { return _common_awards; }
        }

        [ProtoBuf.ProtoMember(2, Name = "kill_awards", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<PBAward> kill_awards
        {
            get { return _kill_awards; }
        }

        [ProtoBuf.ProtoMember(3, Name = "damage_awards", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<PBAward> damage_awards
        {
            get { return _damage_awards; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = "kill_boss", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool kill_boss
        {
            get { return _kill_boss; }
            set { _kill_boss = value; }
        }

        /// <summary>
        /// killer_name defaults to null, not an empty string, until a value is set.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = "killer_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string killer_name
        {
            get { return _killer_name; }
            set { _killer_name = value; }
        }
    }

    /// <summary>
    /// Uses the same numbers for its first four fields as WorldS2CCastlePassed, but field 5 is
    /// money instead of group, and it has no lost field.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract(Name = "WorldS2CPveRoomPassed")]
    public class WorldS2CPveRoomPassed : ProtoBuf.IExtensible
    {
        private int _result;
        private int _room_id;
        private int _scene_id;
        private int _combo_level;
        private int _money;
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = "result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = "room_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = "scene_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = "combo_level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = "money", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }
    }
}
