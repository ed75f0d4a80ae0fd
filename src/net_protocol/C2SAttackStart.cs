/*
 * Defines a protobuf-net message with three required fields: an id, a position and an integer
 * direction, under tags 1 to 3. It also keeps a store for any unknown fields read alongside them.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SAttackStart")]
    public class C2SAttackStart : IExtensible
    {
        private int _id;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a small positive such as 5 takes one
        /// byte but any negative, such as -1, takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private PBVector3 _position;
        [ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
        public PBVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }
        private int _direction;
        [ProtoMember(3, IsRequired = true, Name=@"direction", DataFormat = DataFormat.TwosComplement)]
        public int direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
