/*
 * Groups eight int values with a 64-bit role_id in one protobuf message that protobuf-net reads
 * and writes under tags 1 to 9. The tags follow the alphabetical order in which the properties are
 * declared. Every member is optional with a zero default, so a record with only role_id set
 * encodes as that single field. Fields added by a newer peer still round-trip through the
 * extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBDamageRecord")]
    public partial class PBDamageRecord : global::ProtoBuf.IExtensible
    {
        public PBDamageRecord() {}

        /// <summary>
        /// Tag numbers follow declaration order. Inserting a property in the middle and renumbering
        /// the rest would make old and new peers misread every later field.
        /// </summary>
        private int _baoji = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"baoji", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int baoji
        {
            get { return _baoji; }
            set { _baoji = value; }
        }

        private int _base_damage = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"base_damage", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int base_damage
        {
            get { return _base_damage; }
            set { _base_damage = value; }
        }

        private int _dark = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"dark", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dark
        {
            get { return _dark; }
            set { _dark = value; }
        }

        /// <summary>
        /// Zero values are not written. A reader therefore cannot tell an explicit zero from an
        /// absent field, and both leave the property at zero.
        /// </summary>
        private int _defend = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"defend", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int defend
        {
            get { return _defend; }
            set { _defend = value; }
        }

        private int _fire = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"fire", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fire
        {
            get { return _fire; }
            set { _fire = value; }
        }

        private int _ice = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"ice", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ice
        {
            get { return _ice; }
            set { _ice = value; }
        }

        private int _light = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"light", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int light
        {
            get { return _light; }
            set { _light = value; }
        }

        private int _pojia = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"pojia", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pojia
        {
            get { return _pojia; }
            set { _pojia = value; }
        }

        /// <summary>
        /// This is the only 64-bit member. Its varint can take up to ten bytes, and it sits at tag
        /// 9, after all the int fields.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(9, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        /// <summary>
        /// Created lazily by GetExtensionObject when asked to. It holds fields whose tags this
        /// class does not declare, so they are written back unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
