/*
 * Records a scene id with its star value as two optional protobuf integers, on tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBPassSceneInfo")]
    public partial class PBPassSceneInfo : global::ProtoBuf.IExtensible
    {
        public PBPassSceneInfo() {}

        private int _scene_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }

        /// <summary>
        /// Zero is the default and is not serialized. A zero star count is therefore sent as no
        /// field at all and decodes back to zero.
        /// </summary>
        private int _star = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        /// <summary>
        /// Keeps fields with unrecognized tags so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
