/*
 * Holds three float coordinates as a protobuf message that protobuf-net reads and writes field by
 * field. It only stores the values and does no vector math.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBVector3")]
    public partial class PBVector3 : global::ProtoBuf.IExtensible
    {
        public PBVector3() {}

        private float _x = default(float);
        /// <summary>
        /// FixedSize writes each float as a 4-byte fixed32, so a nonzero coordinate costs a 1-byte
        /// tag plus 4 bytes. A value of 0.0 equals the default and is skipped, so a vector at the
        /// origin encodes to no bytes at all.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float x
        {
            get { return _x; }
            set { _x = value; }
        }

        private float _y = default(float);
        [ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float y
        {
            get { return _y; }
            set { _y = value; }
        }

        private float _z = default(float);
        [ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float z
        {
            get { return _z; }
            set { _z = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
