using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGroupGameRoom")]
    public partial class S2CGroupGameRoom : global::ProtoBuf.IExtensible
    {
        public S2CGroupGameRoom() {}

        /// <summary>
        /// One PlayerAttr per tag-1 entry, in list order. The list is never null and entries are
        /// appended to it on read.
        /// </summary>
        private readonly List<PlayerAttr> _players = new List<PlayerAttr>();
        [ProtoMember(1, Name=@"players", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> players
        {
            get { return _players; }
        }

        /// <summary>
        /// room_id is an int while scene_id is a long, so code cannot use the two ids
        /// interchangeably. A value of 0 for either is not written.
        /// </summary>
        private int _room_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }

        private long _scene_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
