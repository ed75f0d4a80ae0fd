/*
 * A protobuf message with a repeated list of PBAward under tag 1 and an int result under tag 2.
 * The two are independent, and nothing here requires the awards to match any result value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPokerRelicsSeize")]
    public partial class S2CPokerRelicsSeize : global::ProtoBuf.IExtensible
    {
        public S2CPokerRelicsSeize() {}

        /// <summary>
        /// Getter-only list that is filled by appending. It is empty, not null, when no awards are
        /// sent.
        /// </summary>
        private readonly List<PBAward> _awards = new List<PBAward>();
        [ProtoMember(1, Name=@"awards", DataFormat = DataFormat.Default)]
        public List<PBAward> awards
        {
            get { return _awards; }
        }

        /// <summary>
        /// result is 0 when not sent, because 0 is the skipped default, so a reader sees the same 0
        /// either way.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
