/*
 * Names the two sides of one kill by long ids, dead_id on tag 1 and killer_id on tag 2, each an
 * optional varint left off the wire when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CHeroTowerKillMessage")]
    public partial class S2CHeroTowerKillMessage : global::ProtoBuf.IExtensible
    {
        public S2CHeroTowerKillMessage() {}

        private long _dead_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"dead_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long dead_id
        {
            get { return _dead_id; }
            set { _dead_id = value; }
        }

        /// <summary>
        /// Because zero is the default and is never written, a killer id of 0 reads back the same
        /// as a message with no killer.
        /// </summary>
        private long _killer_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"killer_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long killer_id
        {
            get { return _killer_id; }
            set { _killer_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
