/*
 * Server-to-client message with a repeated PBAward list on tag 1 and seven optional fields on tags
 * 2 to 8. Each optional field has a DefaultValue. protobuf-net leaves a field out when it equals
 * that default, and a receiver sees the default when the tag is missing, so a missing field and
 * one set to its default look the same. With only default values and an empty list, the message
 * encodes to zero bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CScenePassed")]
    public class S2CScenePassed : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is never null. Decoding appends to it, so a reused instance needs Clear first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::net_protocol.PBAward> _sceneAwards = new global::System.Collections.Generic.List<global::net_protocol.PBAward>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sceneAwards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::net_protocol.PBAward> sceneAwards
        {
            get { return _sceneAwards; }
        }

        /// <summary>
        /// The field starts as string.Empty to match DefaultValue(""). A missing tag 2 therefore
        /// leaves an empty string rather than null, and an empty value is not written.
        /// </summary>
        private string _openBattles = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"openBattles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string openBattles
        {
            get { return _openBattles; }
            set { _openBattles = value; }
        }

        private string _openScenes = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"openScenes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string openScenes
        {
            get { return _openScenes; }
            set { _openScenes = value; }
        }

        /// <summary>
        /// This is an int rather than a bool, sent as a varint. The default 0 is dropped from the
        /// wire, while 1 costs two bytes: key 0x20 and value 0x01.
        /// </summary>
        private int _isAwarded;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isAwarded", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isAwarded
        {
            get { return _isAwarded; }
            set { _isAwarded = value; }
        }

        /// <summary>
        /// This nested message defaults to null, and readers get null when tag 5 was not sent.
        /// </summary>
        private global::net_protocol.PBPassSceneInfo _pass_scene_info;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pass_scene_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public global::net_protocol.PBPassSceneInfo pass_scene_info
        {
            get { return _pass_scene_info; }
            set { _pass_scene_info = value; }
        }

        /// <summary>
        /// This is a FixedSize float. Any non-zero value costs five bytes, one key byte plus four
        /// data bytes, and 0f is left out.
        /// </summary>
        private float _extra;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"extra", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float extra
        {
            get { return _extra; }
            set { _extra = value; }
        }

        private float _mercenary_exp_multiple;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mercenary_exp_multiple", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float mercenary_exp_multiple
        {
            get { return _mercenary_exp_multiple; }
            set { _mercenary_exp_multiple = value; }
        }

        private int _godweapon_pass_scene;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"godweapon_pass_scene", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int godweapon_pass_scene
        {
            get { return _godweapon_pass_scene; }
            set { _godweapon_pass_scene = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        #region IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
