/*
 * Message combining a list of PBAward sub-messages with an int, a string and a bool, on tags 1 to
 * 4. protobuf-net fills the list by appending and sets the other three through their properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBActivityChargeCondition")]
    public partial class PBActivityChargeCondition : global::ProtoBuf.IExtensible
    {
        public PBActivityChargeCondition() {}

        /// <summary>
        /// Each PBAward goes out as its own length-delimited record under key 0x0A. The list has
        /// only a getter, so callers add awards rather than assign a list.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        private int _condition_value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"condition_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int condition_value
        {
            get { return _condition_value; }
            set { _condition_value = value; }
        }

        /// <summary>
        /// Both the initializer and DefaultValue are empty strings. An empty description is
        /// therefore not written, and an absent one reads back as the initial value.
        /// </summary>
        private string _description = "";
        [ProtoMember(3, IsRequired = false, Name=@"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        private bool _isAward = default(bool);
        /// <summary>
        /// A bool takes one varint byte behind key (4 &lt;&lt; 3) | 0 = 0x20. isAward true is sent
        /// as 20 01, and false is omitted.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"isAward", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isAward
        {
            get { return _isAward; }
            set { _isAward = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
