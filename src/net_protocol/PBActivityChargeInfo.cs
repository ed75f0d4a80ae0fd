/*
 * Carries a list of PBActivityChargeCondition entries with title, description, a left_second count
 * and a total_amount. protobuf-net maps each property to the tag in its ProtoMember attribute, and
 * the class itself only stores values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBActivityChargeInfo")]
    public partial class PBActivityChargeInfo : global::ProtoBuf.IExtensible
    {
        public PBActivityChargeInfo() {}

        /// <summary>
        /// The list is getter-only, so the serializer adds decoded items to this instance. Merging
        /// into an object that already has entries appends to them instead of replacing them.
        /// </summary>
        private readonly List<PBActivityChargeCondition> _conditions = new List<PBActivityChargeCondition>();
        [ProtoMember(1, Name=@"conditions", DataFormat = DataFormat.Default)]
        public List<PBActivityChargeCondition> conditions
        {
            get { return _conditions; }
        }

        /// <summary>
        /// Starts at "", which matches DefaultValue, so an empty description is left off the wire
        /// and reads back as "" rather than null.
        /// </summary>
        private string _description = "";
        [ProtoMember(2, IsRequired = false, Name=@"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// TwosComplement writes a plain varint: 0 is skipped as the default, and -1 takes ten
        /// bytes.
        /// </summary>
        private int _left_second = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }

        private string _title = "";
        [ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private int _total_amount = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"total_amount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_amount
        {
            get { return _total_amount; }
            set { _total_amount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
