/*
 * Carries an int and a repeated int list as protobuf fields 1 and 2. protobuf-net omits
 * freezeTimes when it is 0 and writes occupations as one tagged varint per element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTransferGoInto")]
    public partial class S2CTransferGoInto : global::ProtoBuf.IExtensible
    {
        public S2CTransferGoInto() {}

        private int _freezeTimes = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"freezeTimes", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int freezeTimes
        {
            get { return _freezeTimes; }
            set { _freezeTimes = value; }
        }

        /// <summary>
        /// Getter-only, so deserializing into an instance that already has entries appends to them;
        /// clear the list first when reusing the message.
        /// </summary>
        private readonly List<int> _occupations = new List<int>();
        [ProtoMember(2, Name=@"occupations", DataFormat = DataFormat.TwosComplement)]
        public List<int> occupations
        {
            get { return _occupations; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
