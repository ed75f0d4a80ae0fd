/*
 * Defines a message with a single repeated tag-1 list of PBFieldBossRoomState entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFieldBossRoomList")]
    public partial class S2CFieldBossRoomList : global::ProtoBuf.IExtensible
    {
        public S2CFieldBossRoomList() {}

        /// <summary>
        /// Entries keep their wire order. The list is created with the object and only grows during
        /// reading, so a merge into an old instance appends.
        /// </summary>
        private readonly List<PBFieldBossRoomState> _state_list = new List<PBFieldBossRoomState>();
        [ProtoMember(1, Name=@"state_list", DataFormat = DataFormat.Default)]
        public List<PBFieldBossRoomState> state_list
        {
            get { return _state_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds unrecognised fields so they are written back unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
