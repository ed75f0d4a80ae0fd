/*
 * Carries two integers, skill_slot and slot, as a protobuf message that protobuf-net reads and
 * writes through its attributes. Each property wraps a private field, and the tag number, not the
 * name, identifies the field on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CMercenarySkillSlot")]
    public partial class S2CMercenarySkillSlot : global::ProtoBuf.IExtensible
    {
        public S2CMercenarySkillSlot() {}

        /// <summary>
        /// Tag 1, written as a varint. A value of 0 equals the DefaultValue and is left off the
        /// wire, so a reader cannot tell 0 from an absent field.
        /// </summary>
        private int _skill_slot = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"skill_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_slot
        {
            get { return _skill_slot; }
            set { _skill_slot = value; }
        }

        private int _slot = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// Holds fields with tags this class does not declare, so they survive a read and then a
        /// write. protobuf-net creates it lazily, only when it asks with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
