/*
 * Carries a request about a poker relic: the relic id, a result code and seizeRoleId, as optional
 * protobuf fields 1 to 3. Every field has IsRequired false and a DefaultValue of zero, so
 * protobuf-net writes only the non-zero ones. A message with all three members at zero therefore
 * encodes to no bytes at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SPokerRelicsSeize")]
    public partial class C2SPokerRelicsSeize : global::ProtoBuf.IExtensible
    {
        public C2SPokerRelicsSeize() {}

        private int _pokerRelicId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"pokerRelicId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pokerRelicId
        {
            get { return _pokerRelicId; }
            set { _pokerRelicId = value; }
        }

        private int _result = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Declared long; with TwosComplement a negative value is sign-extended to 64 bits and
        /// takes ten varint bytes, while small positive ids take one or two.
        /// </summary>
        private long _seizeRoleId = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"seizeRoleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long seizeRoleId
        {
            get { return _seizeRoleId; }
            set { _seizeRoleId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
