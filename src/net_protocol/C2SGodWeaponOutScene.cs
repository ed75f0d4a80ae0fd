/*
 * Request with a pass value and a scene id, both int varints under tags 1 and 2. Fields equal to 0
 * are not written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SGodWeaponOutScene")]
    public partial class C2SGodWeaponOutScene : global::ProtoBuf.IExtensible
    {
        public C2SGodWeaponOutScene() {}

        private int _pass = default(int);
        /// <summary>
        /// pass is a plain int rather than a bool, so values other than 0 and 1 also travel
        /// unchanged.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"pass", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        private int _scene_id = default(int);
        /// <summary>
        /// A scene_id of 1001 encodes as 0x10 0xE9 0x07.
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
