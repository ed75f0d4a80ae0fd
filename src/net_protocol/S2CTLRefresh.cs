/*
 * Carries two int fields as protobuf fields 1 and 2. protobuf-net varint-encodes them and omits
 * either one from the output whenever it equals 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTLRefresh")]
    public partial class S2CTLRefresh : global::ProtoBuf.IExtensible
    {
        public S2CTLRefresh() {}

        /// <summary>
        /// The binary wire format matches this field only by its number 1; the Name string limted
        /// is schema metadata, so renaming the property alone does not change the bytes.
        /// </summary>
        private int _limted = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"limted", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int limted
        {
            get { return _limted; }
            set { _limted = value; }
        }

        private int _rest = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rest", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rest
        {
            get { return _rest; }
            set { _rest = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
