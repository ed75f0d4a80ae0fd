/*
 * Reports passing a room scene, with combo_level, result and sceneId as optional varint fields 1
 * to 3. The member is spelled sceneId rather than scene_id. The wire carries only field numbers,
 * so that spelling matters only for the name in the contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRoomScenePass")]
    public partial class C2SRoomScenePass : global::ProtoBuf.IExtensible
    {
        public C2SRoomScenePass() {}

        private int _combo_level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combo_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combo_level
        {
            get { return _combo_level; }
            set { _combo_level = value; }
        }

        /// <summary>
        /// A result of 0 is never written, since it equals the DefaultValue, so a reader cannot
        /// tell it from an omitted field.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _sceneId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"sceneId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int sceneId
        {
            get { return _sceneId; }
            set { _sceneId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
