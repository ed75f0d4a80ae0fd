/*
 * A protobuf message with two optional ints, diamond and times, under tags 1 and 2. Both are
 * varints, and 0 is the skipped default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CPandoraBoxAddDiamond")]
    public partial class S2CPandoraBoxAddDiamond : global::ProtoBuf.IExtensible
    {
        public S2CPandoraBoxAddDiamond() {}

        /// <summary>
        /// The int is signed, so negative amounts are allowed; -5 would be sign-extended to a
        /// ten-byte varint.
        /// </summary>
        private int _diamond = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"diamond", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }

        /// <summary>
        /// Tag 2 stays 0 when absent. Nothing here relates it to diamond.
        /// </summary>
        private int _times = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
