/*
 * Bundles nine optional fields about one role into a single protobuf message that protobuf-net
 * reads and writes under tags 1 to 9. These include a 64-bit roleId, a name, level, combat_power,
 * the two occupation values and three flags. Tags follow the alphabetical order of the
 * declarations, which is why roleId sits at tag 8. Every field equal to its default, whether zero,
 * false or the empty string, is omitted, so a partly filled entry stays small on the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFriend")]
    public partial class PBFriend : global::ProtoBuf.IExtensible
    {
        public PBFriend() {}

        private int _combat_power = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"combat_power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int combat_power
        {
            get { return _combat_power; }
            set { _combat_power = value; }
        }

        /// <summary>
        /// is_online and is_send are ints, unlike the bool is_send_flower. Any int value passes
        /// through them, since neither this class nor protobuf-net limits them to 0 or 1.
        /// </summary>
        private int _is_online = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"is_online", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_online
        {
            get { return _is_online; }
            set { _is_online = value; }
        }

        private int _is_send = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"is_send", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_send
        {
            get { return _is_send; }
            set { _is_send = value; }
        }

        /// <summary>
        /// This is the only bool in the message. It is written as a varint of 0 or 1 and omitted
        /// when false.
        /// </summary>
        private bool _is_send_flower = default(bool);
        [ProtoMember(4, IsRequired = false, Name=@"is_send_flower", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_send_flower
        {
            get { return _is_send_flower; }
            set { _is_send_flower = value; }
        }

        private int _level = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _occupation = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int occupation
        {
            get { return _occupation; }
            set { _occupation = value; }
        }

        /// <summary>
        /// Starts empty to match DefaultValue. An unset name is therefore not written, and a fresh
        /// instance returns an empty string instead of null.
        /// </summary>
        private string _role_name = "";
        [ProtoMember(7, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        /// <summary>
        /// This is the only long in the message. Its varint may take up to ten bytes, so both ends
        /// must treat tag 8 as 64 bits wide.
        /// </summary>
        private long _roleId = default(long);
        [ProtoMember(8, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private int _upgraded_occupation = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"upgraded_occupation", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int upgraded_occupation
        {
            get { return _upgraded_occupation; }
            set { _upgraded_occupation = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
