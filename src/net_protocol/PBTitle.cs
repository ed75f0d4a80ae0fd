/*
 * Pairs a title_id with a left_time as a two-field protobuf message handled by protobuf-net. Both
 * are varint integers that are omitted when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBTitle")]
    public partial class PBTitle : global::ProtoBuf.IExtensible
    {
        public PBTitle() {}

        /// <summary>
        /// No unit is applied to left_time in this class. A zero is skipped on the wire and reads
        /// back as zero, the same as an absent field.
        /// </summary>
        private int _left_time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"left_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }

        private int _title_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"title_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int title_id
        {
            get { return _title_id; }
            set { _title_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
