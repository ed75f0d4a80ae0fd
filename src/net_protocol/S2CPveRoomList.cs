/*
 * Delivers a list of PBRooom entries from server to client, the message's only declared field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPveRoomList")]
    public partial class S2CPveRoomList : global::ProtoBuf.IExtensible
    {
        public S2CPveRoomList() {}

        /// <summary>
        /// Readonly with no setter: reading adds items to this same list, and an empty list writes
        /// nothing for field 1.
        /// </summary>
        private readonly List<PBRooom> _rooms = new List<PBRooom>();
        [ProtoMember(1, Name=@"rooms", DataFormat = DataFormat.Default)]
        public List<PBRooom> rooms
        {
            get { return _rooms; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
