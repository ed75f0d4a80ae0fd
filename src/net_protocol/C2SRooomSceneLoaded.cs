/*
 * Protobuf message with a single optional long, load_time, that defaults to 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomSceneLoaded")]
    public class C2SRooomSceneLoaded : IExtensible
    {
        private long _load_time;
        /// <summary>
        /// When load_time is 0, protobuf-net writes nothing for it, so the serialized message is
        /// empty.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"load_time", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long load_time
        {
            get { return _load_time; }
            set { _load_time = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
