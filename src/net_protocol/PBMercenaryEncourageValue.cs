/*
 * Holds five integer stat values (armor, fight, intelligence, stamina, strength) as optional
 * protobuf fields tagged 1 to 5 in alphabetical order. Each defaults to zero and is skipped on
 * write when zero. For example, a message where only strength is 7 carries a single field, tag 5.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBMercenaryEncourageValue")]
    public partial class PBMercenaryEncourageValue : global::ProtoBuf.IExtensible
    {
        public PBMercenaryEncourageValue() {}

        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire. Renumbering or reusing a
        /// tag breaks decoding by peers built from the same schema.
        /// </summary>
        private int _armor = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"armor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int armor
        {
            get { return _armor; }
            set { _armor = value; }
        }

        private int _fight = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"fight", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fight
        {
            get { return _fight; }
            set { _fight = value; }
        }

        private int _intelligence = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"intelligence", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int intelligence
        {
            get { return _intelligence; }
            set { _intelligence = value; }
        }

        private int _stamina = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"stamina", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int stamina
        {
            get { return _stamina; }
            set { _stamina = value; }
        }

        private int _strength = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"strength", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int strength
        {
            get { return _strength; }
            set { _strength = value; }
        }

        /// <summary>
        /// Extension storage is created lazily, only when GetExtensionObject is called with
        /// createIfMissing set to true. Until then it stays null and holds no unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
