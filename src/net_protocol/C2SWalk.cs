/*
 * Defines a protobuf-net message with a required position, a direction held as a PBVector3 rather
 * than an int, and a float speed, under tags 1 to 3.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SWalk")]
    public class C2SWalk : IExtensible
    {
        private PBVector3 _position;
        [ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
        public PBVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }
        private PBVector3 _direction;
        [ProtoMember(2, IsRequired = true, Name=@"direction", DataFormat = DataFormat.Default)]
        public PBVector3 direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
        private float _speed;
        /// <summary>
        /// FixedSize stores the float as four bytes, and IsRequired makes the serializer write it
        /// even when it is 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"speed", DataFormat = DataFormat.FixedSize)]
        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
