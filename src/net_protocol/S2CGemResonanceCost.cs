using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGemResonanceCost")]
    public partial class S2CGemResonanceCost : global::ProtoBuf.IExtensible
    {
        public S2CGemResonanceCost() {}

        /// <summary>
        /// All three ints are plain varints, so a value of 300 takes two bytes and -1 takes ten. A
        /// value of 0 is not written at all.
        /// </summary>
        private int _add_power = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"add_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int add_power
        {
            get { return _add_power; }
            set { _add_power = value; }
        }

        private int _cost = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"cost", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        /// <summary>
        /// A raw int code whose values are not defined in this message.
        /// </summary>
        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
