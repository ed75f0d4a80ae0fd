/*
 * Describes a protobuf message of nine fields for protobuf-net: five ints, a bool, a nested Heaven
 * message and two repeated lists of Hell and Virtue messages. Field numbers 1 to 9 fix the wire
 * layout regardless of property order. Scalar fields equal to their default and a null heaven are
 * left out, and each list is written as one length-prefixed element per entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CWingData")]
    public partial class S2CWingData : global::ProtoBuf.IExtensible
    {
        public S2CWingData() {}

        private int _body = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"body", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int body
        {
            get { return _body; }
            set { _body = value; }
        }

        private int _displayWingType = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"displayWingType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int displayWingType
        {
            get { return _displayWingType; }
            set { _displayWingType = value; }
        }

        private int _godFeatherNum = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"godFeatherNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int godFeatherNum
        {
            get { return _godFeatherNum; }
            set { _godFeatherNum = value; }
        }

        /// <summary>
        /// Initialized to null and left null when field 4 does not arrive, so callers must check it
        /// before use.
        /// </summary>
        private Heaven _heaven = null;
        [ProtoMember(4, IsRequired = false, Name=@"heaven", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public Heaven heaven
        {
            get { return _heaven; }
            set { _heaven = value; }
        }

        /// <summary>
        /// Getter-only and never null; deserialization adds each Hell to this instance, so reusing
        /// the message without clearing it accumulates entries.
        /// </summary>
        private readonly List<Hell> _hellList = new List<Hell>();
        [ProtoMember(5, Name=@"hellList", DataFormat = DataFormat.Default)]
        public List<Hell> hellList
        {
            get { return _hellList; }
        }

        /// <summary>
        /// Written as the tag 0x30 followed by 0x01 when true; false is omitted, so an absent field
        /// means false.
        /// </summary>
        private bool _isShow = default(bool);
        [ProtoMember(6, IsRequired = false, Name=@"isShow", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isShow
        {
            get { return _isShow; }
            set { _isShow = value; }
        }

        /// <summary>
        /// Follows the same readonly pattern as hellList: an empty list writes nothing and reads
        /// back as empty, not null.
        /// </summary>
        private readonly List<Virtue> _virtueList = new List<Virtue>();
        [ProtoMember(7, Name=@"virtueList", DataFormat = DataFormat.Default)]
        public List<Virtue> virtueList
        {
            get { return _virtueList; }
        }

        private int _weapon = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"weapon", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int weapon
        {
            get { return _weapon; }
            set { _weapon = value; }
        }

        /// <summary>
        /// Field 9 encodes its tag as the single byte 0x48, since field numbers up to 15 fit in one
        /// tag byte.
        /// </summary>
        private int _wingType = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"wingType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wingType
        {
            get { return _wingType; }
            set { _wingType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
