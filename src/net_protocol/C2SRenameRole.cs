/*
 * Requests renaming the role to new_name, with an accompanying item_id, as optional protobuf
 * fields 1 (64-bit varint) and 2 (length-delimited string). An item_id of 0 or an empty new_name
 * equals its DefaultValue and is omitted from the bytes, and a reader restores the same defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"C2SRenameRole")]
    public partial class C2SRenameRole : global::ProtoBuf.IExtensible
    {
        public C2SRenameRole() {}

        private long _item_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        private string _new_name = "";
        [ProtoMember(2, IsRequired = false, Name=@"new_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string new_name
        {
            get { return _new_name; }
            set { _new_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
