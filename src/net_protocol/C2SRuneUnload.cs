/*
 * Carries one client request made of three optional int fields on tags 1 to 3. protobuf-net reads
 * and writes them through the plain properties below. The fields are matched by tag number, not by
 * property name, so renaming a property keeps the wire format but changing a tag breaks it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRuneUnload")]
    public partial class C2SRuneUnload : global::ProtoBuf.IExtensible
    {
        public C2SRuneUnload() {}

        private int _bag_slot = default(int);
        /// <summary>
        /// Tag 1 is a plain varint. A bag_slot of 5 becomes bytes 08 05, while a negative value is
        /// sign-extended to 64 bits and takes ten bytes after the key.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"bag_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bag_slot
        {
            get { return _bag_slot; }
            set { _bag_slot = value; }
        }

        private int _constellation_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"constellation_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int constellation_id
        {
            get { return _constellation_id; }
            set { _constellation_id = value; }
        }

        private int _rune_slot = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"rune_slot", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rune_slot
        {
            get { return _rune_slot; }
            set { _rune_slot = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
