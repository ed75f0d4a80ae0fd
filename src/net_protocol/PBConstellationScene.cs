/*
 * Groups a scene_id and battle_id with a list of open constellation ids, all sent as varint
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBConstellationScene")]
    public partial class PBConstellationScene : global::ProtoBuf.IExtensible
    {
        public PBConstellationScene() {}

        private int _battle_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"battle_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }

        /// <summary>
        /// Not packed: each int goes out as its own tag 2 record, so five ids cost five tags plus
        /// five varints. Duplicates and order are kept as given.
        /// </summary>
        private readonly List<int> _open_constellation_ids = new List<int>();
        [ProtoMember(2, Name=@"open_constellation_ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> open_constellation_ids
        {
            get { return _open_constellation_ids; }
        }

        /// <summary>
        /// scene_id at tag 3 follows the list, and a 0 value is not written.
        /// </summary>
        private int _scene_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
