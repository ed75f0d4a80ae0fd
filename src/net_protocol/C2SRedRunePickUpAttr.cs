/*
 * Asks to pick up a red rune attribute identified by attr_group and constellation_id, sent as
 * optional varint fields 1 and 2. With attr_group 1 and constellation_id 4 the body is 0x08 0x01
 * 0x10 0x04. Zero members are left out, so an all-zero request encodes as nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRedRunePickUpAttr")]
    public partial class C2SRedRunePickUpAttr : global::ProtoBuf.IExtensible
    {
        public C2SRedRunePickUpAttr() {}

        private int _attr_group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"attr_group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attr_group
        {
            get { return _attr_group; }
            set { _attr_group = value; }
        }

        private int _constellation_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"constellation_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int constellation_id
        {
            get { return _constellation_id; }
            set { _constellation_id = value; }
        }

        /// <summary>
        /// Keeps fields that this class does not declare, so re-serializing preserves them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
