using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGodPowerResp")]
    public partial class S2CGodPowerResp : global::ProtoBuf.IExtensible
    {
        public S2CGodPowerResp() {}

        /// <summary>
        /// Each int is written with its own tag as a plain varint, not packed, so every element
        /// costs its tag plus its value.
        /// </summary>
        private readonly List<int> _change = new List<int>();
        [ProtoMember(1, Name=@"change", DataFormat = DataFormat.TwosComplement)]
        public List<int> change
        {
            get { return _change; }
        }

        /// <summary>
        /// Null unless set, so a reply that carries only change entries leaves this null on the
        /// receiver.
        /// </summary>
        private S2CPowers _godPower = null;
        [ProtoMember(2, IsRequired = false, Name=@"godPower", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CPowers godPower
        {
            get { return _godPower; }
            set { _godPower = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
