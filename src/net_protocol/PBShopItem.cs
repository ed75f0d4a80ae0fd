/*
 * Describes one shop entry as a protobuf-net message of six required 32-bit integers, tags 1 to 6,
 * with no nested types or lists. Because every member is required, each tag is written even when
 * its value is 0, so a zero price or item count is always present on the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace net_protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBShopItem")]
    public class PBShopItem : global::ProtoBuf.IExtensible
    {
        private int _pos;
        /// <summary>
        /// Fields are matched on read by tag number, not by property order, so pos must keep tag 1
        /// for existing data to decode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private int _item_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private int _item_num;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_num
        {
            get { return _item_num; }
            set { _item_num = value; }
        }
        private int _charge_time;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"charge_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charge_time
        {
            get { return _charge_time; }
            set { _charge_time = value; }
        }
        private int _price;
        /// <summary>
        /// Plain varint encoding: a price of 100 takes one byte, but a negative price would take
        /// ten, and no range is checked here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Unknown tags received from the sender are kept here and re-emitted when this object is
        /// serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
