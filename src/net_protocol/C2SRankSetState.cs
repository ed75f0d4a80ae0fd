/*
 * Protobuf message carrying a required rank_type and state, both int varints at tags 1 and 2 that
 * are written even when zero.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRankSetState")]
    public class C2SRankSetState : IExtensible
    {
        private int _rank_type;
        [ProtoMember(1, IsRequired = true, Name=@"rank_type", DataFormat = DataFormat.TwosComplement)]
        public int rank_type
        {
            get { return _rank_type; }
            set { _rank_type = value; }
        }
	
        private int _state;
        /// <summary>
        /// state is an open int with no range check in this class, so values pass through as given,
        /// and a negative one takes 10 bytes on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
