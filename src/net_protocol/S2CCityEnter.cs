/*
 * Carries an int, a repeated PlayerAttr list and an optional PBVector3 for protobuf-net, with
 * unknown fields kept for round trips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCityEnter")]
    public partial class S2CCityEnter : global::ProtoBuf.IExtensible
    {
        public S2CCityEnter() {}

        private int _city_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"city_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int city_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }

        /// <summary>
        /// Readonly and never null: protobuf-net adds decoded items through the getter, so reading
        /// into an existing instance appends to it rather than replacing it, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<PlayerAttr> _players = new List<PlayerAttr>();
        [ProtoMember(2, Name=@"players", DataFormat = DataFormat.Default)]
        public List<PlayerAttr> players
        {
            get { return _players; }
        }

        /// <summary>
        /// Stays null when tag 3 is absent, so readers must check it before use.
        /// </summary>
        private PBVector3 _position = null;
        [ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
