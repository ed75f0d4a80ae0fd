/*
 * Carries one long and four ints as a protobuf message through protobuf-net; instances are listed
 * under PBGodPowerEquip.godPowerAttr. Every field is optional with a zero default, so only nonzero
 * values cost bytes. Readers see zero for anything the sender left out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBGodPowerAttribute")]
    public partial class PBGodPowerAttribute : global::ProtoBuf.IExtensible
    {
        public PBGodPowerAttribute() {}

        /// <summary>
        /// Tag 1 is a long varint. A value such as 1000000 is written as 08 C0 84 3D, while values
        /// below 128 fit in one byte after the header.
        /// </summary>
        private long _exp = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _group = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _pos = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Tag 5 uses the header 0x28. Fields are written in tag order, but a reader accepts them
        /// in any order.
        /// </summary>
        private int _powerId = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"powerId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int powerId
        {
            get { return _powerId; }
            set { _powerId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
