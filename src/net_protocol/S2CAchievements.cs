/*
 * Wraps a repeated list of PBAchievement messages in a protobuf message for protobuf-net; the list
 * is its only field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CAchievements")]
    public partial class S2CAchievements : global::ProtoBuf.IExtensible
    {
        public S2CAchievements() {}

        /// <summary>
        /// Never null and has no setter. Decoded entries are appended in wire order, and an empty
        /// list produces an empty message.
        /// </summary>
        private readonly List<PBAchievement> _achievements = new List<PBAchievement>();
        [ProtoMember(1, Name=@"achievements", DataFormat = DataFormat.Default)]
        public List<PBAchievement> achievements
        {
            get { return _achievements; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
