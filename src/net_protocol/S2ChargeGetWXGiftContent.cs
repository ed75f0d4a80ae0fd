/*
 * Carries two strings and a bool as protobuf fields 1 to 3 for protobuf-net. Strings are written
 * as length-prefixed UTF-8 bytes, and each field is left out when it equals its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2ChargeGetWXGiftContent")]
    public partial class S2ChargeGetWXGiftContent : global::ProtoBuf.IExtensible
    {
        public S2ChargeGetWXGiftContent() {}

        /// <summary>
        /// Starts as an empty string, not null, and an empty string is not written, so an absent
        /// field reads back as empty.
        /// </summary>
        private string _content = "";
        [ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// False matches DefaultValue and is omitted on write.
        /// </summary>
        private bool _got = default(bool);
        [ProtoMember(2, IsRequired = false, Name=@"got", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool got
        {
            get { return _got; }
            set { _got = value; }
        }

        private string _title = "";
        [ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
