/*
 * Defines a protobuf-net message with three int fields under tags 1 to 3. All three are marked
 * required, so the serializer writes each one even when it holds 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"C2SGemMerge")]
    public class C2SGemMerge : IExtensible
    {
        private int _item_id;
        private int _item_count;
        private int _type;
        /// <summary>
        /// Holds unrecognized fields read from the wire so a read and rewrite keeps them.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement is a plain varint, so a negative int here takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"item_count", DataFormat = DataFormat.TwosComplement)]
        public int item_count
        {
            get { return _item_count; }
            set { _item_count = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
