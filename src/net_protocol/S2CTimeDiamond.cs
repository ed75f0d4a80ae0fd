/*
 * Sends two int fields as protobuf fields 1 and 2 through protobuf-net. Each one is varint-encoded
 * and falls back to 0 when it is missing from the payload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTimeDiamond")]
    public partial class S2CTimeDiamond : global::ProtoBuf.IExtensible
    {
        public S2CTimeDiamond() {}

        /// <summary>
        /// A value of 0 is dropped on write because it equals DefaultValue, so a reader sees the
        /// same 0 whether it was sent or not.
        /// </summary>
        private int _left_second = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"left_second", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }

        private int _sign_up = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"sign_up", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int sign_up
        {
            get { return _sign_up; }
            set { _sign_up = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
