using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangBattleSupportResult")]
    public partial class S2CGangBattleSupportResult : global::ProtoBuf.IExtensible
    {
        public S2CGangBattleSupportResult() {}

        /// <summary>
        /// Stored as an int rather than a bool. 0 is the default and is left out on write, so only
        /// non-zero values reach the wire.
        /// </summary>
        private int _can_award = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"can_award", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int can_award
        {
            get { return _can_award; }
            set { _can_award = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so reading it on a fresh message never
        /// yields null unless a caller assigns null.
        /// </summary>
        private string _support_gang_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"support_gang_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string support_gang_name
        {
            get { return _support_gang_name; }
            set { _support_gang_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
