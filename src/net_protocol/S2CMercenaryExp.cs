/*
 * Reports experience, level and slot for one mercenary as optional varints on tags 1 to 3, each
 * omitted when zero; instances are listed inside S2CMercenaryExpNotice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenaryExp")]
    public partial class S2CMercenaryExp : global::ProtoBuf.IExtensible
    {
        public S2CMercenaryExp() {}

        /// <summary>
        /// exp is a long, so totals past int.MaxValue still fit; 3,000,000,000 takes five varint
        /// bytes.
        /// </summary>
        private long _exp = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// A slot of 0 is not written and reads back as 0, so slot 0 cannot be told apart from a
        /// missing slot.
        /// </summary>
        private int _slot = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
