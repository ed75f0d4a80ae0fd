/*
 * A protobuf message with award_count as a varint int and end_time as a string, both optional,
 * with defaults of 0 and "".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMonthcardData")]
    public partial class S2CMonthcardData : global::ProtoBuf.IExtensible
    {
        public S2CMonthcardData() {}

        /// <summary>
        /// Tag 1 uses TwosComplement, so a small positive count takes one byte after the tag, while
        /// a negative count such as -1 is sign-extended to ten bytes.
        /// </summary>
        private int _award_count = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"award_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int award_count
        {
            get { return _award_count; }
            set { _award_count = value; }
        }

        /// <summary>
        /// end_time is stored as text and is not parsed or checked here. It starts non-null, and a
        /// value equal to the DefaultValue is not written.
        /// </summary>
        private string _end_time = "";
        [ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
