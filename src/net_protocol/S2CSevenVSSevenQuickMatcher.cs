/*
 * Carries a status code and a time value for seven-versus-seven quick matching, as two optional
 * int fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CSevenVSSevenQuickMatcher")]
    public partial class S2CSevenVSSevenQuickMatcher : global::ProtoBuf.IExtensible
    {
        public S2CSevenVSSevenQuickMatcher() {}

        /// <summary>
        /// A zero status is omitted on the wire, so the receiver reads zero whether or not it was
        /// sent.
        /// </summary>
        private int _status = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Field 2; its units are not defined here, and zero is the default and is not written.
        /// </summary>
        private int _time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
