/*
 * Defines a message with an int fashion_id (tag 1) and a repeated list of PBFashionInfo entries
 * (tag 2).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_protocol
{
    [Serializable, ProtoContract(Name=@"S2CFashionUpdateNotify")]
    public partial class S2CFashionUpdateNotify : global::ProtoBuf.IExtensible
    {
        public S2CFashionUpdateNotify() {}

        /// <summary>
        /// Zero is not written, and a reader gets 0 when tag 1 is absent.
        /// </summary>
        private int _fashion_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"fashion_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int fashion_id
        {
            get { return _fashion_id; }
            set { _fashion_id = value; }
        }

        /// <summary>
        /// The list is getter-only and never null. Deserialization adds entries in wire order, and
        /// a message with no tag-2 records leaves it empty.
        /// </summary>
        private readonly List<PBFashionInfo> _fashionInfo_list = new List<PBFashionInfo>();
        [ProtoMember(2, Name=@"fashionInfo_list", DataFormat = DataFormat.Default)]
        public List<PBFashionInfo> fashionInfo_list
        {
            get { return _fashionInfo_list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// With createIfMissing true the extension store is made on demand; with false this returns
        /// null when nothing unknown was read.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
