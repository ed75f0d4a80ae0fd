/*
 * Carries an effect_id together with its effect_value as two optional int fields of one protobuf
 * message, tags 1 and 2, serialized by protobuf-net. Both default to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBEffect")]
    public partial class PBEffect : global::ProtoBuf.IExtensible
    {
        public PBEffect() {}

        private int _effect_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"effect_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int effect_id
        {
            get { return _effect_id; }
            set { _effect_id = value; }
        }

        /// <summary>
        /// No range is enforced on this value, so whatever int is set is written. Zero is omitted
        /// from the wire and restored as zero on read.
        /// </summary>
        private int _effect_value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"effect_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int effect_value
        {
            get { return _effect_value; }
            set { _effect_value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
