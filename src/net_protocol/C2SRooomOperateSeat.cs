/*
 * Protobuf message with a required seat_id at tag 1 and a required state at tag 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRooomOperateSeat")]
    public class C2SRooomOperateSeat : IExtensible
    {
        private int _seat_id;
        [ProtoMember(1, IsRequired = true, Name=@"seat_id", DataFormat = DataFormat.TwosComplement)]
        public int seat_id
        {
            get { return _seat_id; }
            set { _seat_id = value; }
        }
	
        private int _state;
        /// <summary>
        /// state is a plain int with no range check in this class. Both fields are written on every
        /// serialize, so seat_id 0 with state 0 still encodes as 8, 0, 16, 0.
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
