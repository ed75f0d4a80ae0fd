/*
 * Protobuf message with a required int type at tag 1 and an optional long item_id at tag 2.
 */
using System;
using ProtoBuf;

namespace net_protocol
{
    [Serializable,ProtoContract(Name=@"C2SSoulTame")]
    public class C2SSoulTame : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
	
        private long _item_id;
        /// <summary>
        /// item_id is omitted while 0, so a message with type 1 and no item is just 8, 1. Any
        /// nonzero item_id adds tag 2 with key byte 16.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
