/*
 * Protocol message that reports a scene result: whether the scene was passed, and the scene id.
 * protobuf-net reads and writes it from the ProtoMember attributes. Both fields are optional, so a
 * false or zero value is left off the wire and the reader falls back to the same default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SAchieveScene")]
    public partial class C2SAchieveScene : global::ProtoBuf.IExtensible
    {
        public C2SAchieveScene() {}

        private bool _is_pass = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"is_pass", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_pass
        {
            get { return _is_pass; }
            set { _is_pass = value; }
        }

        private int _scene_id = default(int);
        /// <summary>
        /// TwosComplement means a plain varint, so a negative scene id would take ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
