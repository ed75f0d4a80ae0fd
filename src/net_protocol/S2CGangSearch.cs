using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CGangSearch")]
    public partial class S2CGangSearch : global::ProtoBuf.IExtensible
    {
        public S2CGangSearch() {}

        private string _name = "";
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Page 0 is the default and is left off the wire, so it reads back as 0 whether it was
        /// sent or not. Under TwosComplement a negative page takes ten bytes.
        /// </summary>
        private int _page = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
