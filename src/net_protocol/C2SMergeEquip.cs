/*
 * Defines a protobuf-net message with a required int under tag 1 and a required long under tag 2.
 * A third field, type, is an optional int under tag 3 that defaults to 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name = @"C2SMergeEquip")]
    public class C2SMergeEquip : IExtensible
    {
        private int _target_id;
        private long _equip_item_id;
        private int _type;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public int target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"equip_item_id", DataFormat = DataFormat.TwosComplement)]
        public long equip_item_id
        {
            get { return _equip_item_id; }
            set { _equip_item_id = value; }
        }

        /// <summary>
        /// Unlike the other two fields, type is optional: 0 is not sent, and a message without tag
        /// 3 reads as 0, the same as one that sent 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
