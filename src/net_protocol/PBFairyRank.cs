/*
 * Holds a date string, an int fairy_id and a role_name string as a protobuf message with tags 1 to
 * 3. protobuf-net writes the strings as length-prefixed UTF-8 and leaves out any field equal to
 * its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"PBFairyRank")]
    public partial class PBFairyRank : global::ProtoBuf.IExtensible
    {
        public PBFairyRank() {}

        /// <summary>
        /// Kept as free text and never parsed by this class. Starting it at the empty string
        /// matches DefaultValue, so an unset date is not sent and reads back as empty.
        /// </summary>
        private string _date = "";
        [ProtoMember(1, IsRequired = false, Name=@"date", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string date
        {
            get { return _date; }
            set { _date = value; }
        }

        private int _fairy_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"fairy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fairy_id
        {
            get { return _fairy_id; }
            set { _fairy_id = value; }
        }

        private string _role_name = "";
        [ProtoMember(3, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
