/*
 * Carries two running totals, dead_count on tag 1 and kill_count on tag 2, as optional varints; a
 * zero total is skipped, so a message with both at zero serializes to zero bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CHeroTowerKillStat")]
    public partial class S2CHeroTowerKillStat : global::ProtoBuf.IExtensible
    {
        public S2CHeroTowerKillStat() {}

        private int _dead_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"dead_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dead_count
        {
            get { return _dead_count; }
            set { _dead_count = value; }
        }

        /// <summary>
        /// Any value from 1 to 127 fits in one byte after its key byte, so an update with both
        /// totals in that range is four bytes long.
        /// </summary>
        private int _kill_count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"kill_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kill_count
        {
            get { return _kill_count; }
            set { _kill_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
