/*
 * Protobuf message carrying an optional order_id and scene_id, each an int that defaults to 0 and
 * is skipped on write while 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SSceneNextOrder")]
    public class C2SSceneNextOrder : IExtensible
    {
        private int _order_id;
        [ProtoMember(1, IsRequired = false, Name=@"order_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
	
        private int _scene_id;
        /// <summary>
        /// With order_id 0 and scene_id 5, only tag 2 is written, giving bytes 16 and 5. With both
        /// at 0, the message is empty.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
