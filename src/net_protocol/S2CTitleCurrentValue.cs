/*
 * Carries title_id and an int named value as protobuf fields 1 and 2. protobuf-net varint-encodes
 * both and leaves either out of the output when it is 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CTitleCurrentValue")]
    public partial class S2CTitleCurrentValue : global::ProtoBuf.IExtensible
    {
        public S2CTitleCurrentValue() {}

        private int _title_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"title_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int title_id
        {
            get { return _title_id; }
            set { _title_id = value; }
        }

        private int _value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            // Inside the setter, value is the implicit setter parameter, not this property, so the
            // assignment stores the incoming argument in _value.
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
