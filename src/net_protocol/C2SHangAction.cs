/*
 * Request combining a bool flag auto_resolve with a scene id and a total count under tags 1, 2 and
 * 3. protobuf-net leaves out false and zero values. A request with auto_resolve off therefore
 * carries only the two ints, and only when they are nonzero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SHangAction")]
    public partial class C2SHangAction : global::ProtoBuf.IExtensible
    {
        public C2SHangAction() {}

        private bool _auto_resolve = default(bool);
        /// <summary>
        /// true is written as 0x08 0x01, and false is omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"auto_resolve", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool auto_resolve
        {
            get { return _auto_resolve; }
            set { _auto_resolve = value; }
        }

        private int _scene_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private int _total_count = default(int);
        /// <summary>
        /// A total_count of 10 encodes as 0x18 0x0A. A count of 0 is indistinguishable from an
        /// absent field.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"total_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_count
        {
            get { return _total_count; }
            set { _total_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
