/*
 * Pairs an int with a long in a protobuf message serialized by protobuf-net. Both fields are
 * optional and omitted when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBItemCombatPower")]
    public partial class PBItemCombatPower : global::ProtoBuf.IExtensible
    {
        public PBItemCombatPower() {}

        private int _combat_power = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        /// <summary>
        /// Tag 2 is a long, so values beyond the int range round-trip. For example, combat_power 7
        /// with item_id 1 encodes as 08 07 10 01.
        /// </summary>
        private long _item_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Held per instance, this object stores tags the class does not declare so they are
        /// written back on the next serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
