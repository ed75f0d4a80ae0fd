/*
 * Pairs an int result with a nested S2CPowers message that holds two int lists. The powers field
 * is null when the sender leaves it out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPowerGenerateBatchResp")]
    public partial class S2CPowerGenerateBatchResp : global::ProtoBuf.IExtensible
    {
        public S2CPowerGenerateBatchResp() {}

        /// <summary>
        /// An optional nested message under tag 1. Check it for null before reading powers.npc or
        /// powers.power.
        /// </summary>
        private S2CPowers _powers = null;
        [ProtoMember(1, IsRequired = false, Name=@"powers", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CPowers powers
        {
            get { return _powers; }
            set { _powers = value; }
        }

        /// <summary>
        /// Tag 2 is a varint whose default of 0 is omitted, so a 0 result and a missing one read
        /// the same.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
