/*
 * Defines a protobuf-net message with a required position under tag 1 and an integer direction
 * under tag 2, each written even at its default value.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SWalkStop")]
    public class C2SWalkStop : IExtensible
    {
        private PBVector3 _position;
        [ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
        public PBVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }
        private int _direction;
        [ProtoMember(2, IsRequired = true, Name=@"direction", DataFormat = DataFormat.TwosComplement)]
        public int direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
        /// <summary>
        /// Holds fields with unrecognized tags read from the wire, so serializing the object again
        /// keeps them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
