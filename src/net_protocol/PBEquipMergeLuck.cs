/*
 * Pairs an int luck_num with an int type in one protobuf message, tags 1 and 2, serialized by
 * protobuf-net. Both fields are optional and default to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBEquipMergeLuck")]
    public partial class PBEquipMergeLuck : global::ProtoBuf.IExtensible
    {
        public PBEquipMergeLuck() {}

        private int _luck_num = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"luck_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int luck_num
        {
            get { return _luck_num; }
            set { _luck_num = value; }
        }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Holds any tags beyond 1 and 2 that arrive from a peer. It stays null until
        /// GetExtensionObject is called with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
