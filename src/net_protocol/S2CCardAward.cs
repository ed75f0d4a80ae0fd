/*
 * Holds a server-to-client message with an optional nested PBAward as field 1 and three optional
 * int fields: free_times, index and used_count. Every member is omitted on the wire when it equals
 * its default (null or 0), and a reader then gets that default back from the field initializers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CCardAward")]
    public partial class S2CCardAward : global::ProtoBuf.IExtensible
    {
        public S2CCardAward() {}

        /// <summary>
        /// Null unless the sender included field 2's sibling field 1, so callers must handle a
        /// missing award.
        /// </summary>
        private PBAward _award = null;
        [ProtoMember(1, IsRequired = false, Name=@"award", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBAward award
        {
            get { return _award; }
            set { _award = value; }
        }

        /// <summary>
        /// A value of 0 is not written; an absent field and an explicit 0 read back the same.
        /// </summary>
        private int _free_times = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"free_times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int free_times
        {
            get { return _free_times; }
            set { _free_times = value; }
        }

        /// <summary>
        /// Field 3 is a plain int varint; an index of 0 is the default and is omitted, so 0 is
        /// indistinguishable from unset.
        /// </summary>
        private int _index = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Follows the same zero-omitted rule; a negative count would take ten bytes.
        /// </summary>
        private int _used_count = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"used_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int used_count
        {
            get { return _used_count; }
            set { _used_count = value; }
        }

        /// <summary>
        /// Keeps unknown fields for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
