/*
 * Defines a message with an int boss_id (tag 1), a long boss_session (tag 2) and a nested
 * S2CGroupGameRoom (tag 3), so one server message type is carried inside another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFieldBossEnter")]
    public partial class S2CFieldBossEnter : global::ProtoBuf.IExtensible
    {
        public S2CFieldBossEnter() {}

        /// <summary>
        /// Zero is not written and reads back as zero when the field is absent.
        /// </summary>
        private int _boss_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"boss_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// A 64-bit varint: negative values cost ten bytes, and zero is omitted.
        /// </summary>
        private long _boss_session = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"boss_session", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long boss_session
        {
            get { return _boss_session; }
            set { _boss_session = value; }
        }

        /// <summary>
        /// Null unless tag 3 is present; when present, the nested room is written as a sub-message
        /// and decoded with its own contract.
        /// </summary>
        private S2CGroupGameRoom _group_room = null;
        [ProtoMember(3, IsRequired = false, Name=@"group_room", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CGroupGameRoom group_room
        {
            get { return _group_room; }
            set { _group_room = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
