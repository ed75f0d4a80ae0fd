/*
 * Protobuf message with an optional long item_id and optional int rune_slot and type, each
 * defaulting to 0 and left out of the output while it is 0.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SRuneOpenAttr")]
    public class C2SRuneOpenAttr : IExtensible
    {
        private long _item_id;
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
	
        private int _rune_slot;
        /// <summary>
        /// A rune_slot of 0 is never sent, so the reader receives the same value as if the sender
        /// had left it unset.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"rune_slot", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }
	
        private int _type;
        /// <summary>
        /// type is encoded as a varint at tag 3. Negative values are not rejected here and take 10
        /// bytes on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
