using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGroupGameReliveTime")]
    public partial class S2CGroupGameReliveTime : global::ProtoBuf.IExtensible
    {
        public S2CGroupGameReliveTime() {}

        /// <summary>
        /// 0 is the default and is not written, so a zero relive time and an empty message read
        /// back the same. This message does not fix the unit.
        /// </summary>
        private int _relive_time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"relive_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int relive_time
        {
            get { return _relive_time; }
            set { _relive_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
